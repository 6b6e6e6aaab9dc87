/*
 * Shows one numbered dialog choice on a button and reports its index to the DialogManager on
 * click; InitChoice needs Awake to have found the manager first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiceElementUIController : MonoBehaviour
{
    public Text text;
    private DialogManager m_dialogManager;
    private int m_index = -1;

    public void Awake()
    {
        m_dialogManager = FindObjectOfType<DialogManager>();
        Button button = GetComponent<Button>();
        // The index is read when clicked, so a click before InitChoice sends -1.
        button.onClick.AddListener(() => { m_dialogManager.OnChoiceElementClicked(m_index); });
    }

    public void InitChoice(ChoiceDialog.Choice _choice, int _index)
    {
        m_index = _index;
        text.text = (_index + 1) + " - " + (m_dialogManager.TransformToRichText(_choice.text));
    }
}
