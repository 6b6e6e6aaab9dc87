/*
 * Runs branching dialog with one main dialog and an optional side dialog that takes priority while
 * it is set. Clicks on the panel or on a choice pick the next node. SetMainDialog and
 * SetAlternativeDialog add the node's hunger, eat its meal and call ApplyDialog, which rebuilds
 * the panel UI, the date and shark states, the music and the stinger sounds. The hunger level
 * takes choices away, sending the highest-indexed ones to eatDateDialog. Entering a text node with
 * no next starts the timed ending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// #DialogManager
// Handles dialog panels and their contents and coordinates all managers.
public class DialogManager : MonoBehaviour {
  /// <summary>
  /// Unknown covers nodes that are neither TextDialog nor ChoiceDialog; clicks ignore them and
  /// ApplyDialog builds no UI for them.
  /// </summary>
  enum DialogType {
    Text,
    Choice,
    Unknown
  };
  [Header("GD")]
  public Dialog startingDialog;
  public Dialog eatDateDialog;
  public string eatDateText = "EAT HIM!";

  [Header("Internal")]
  public RectTransform dialogParent;
  public Text nameText;
  public DialogPanelController dialogPanel;
  public TextDialogUIController textDialogUIPrefab;
  public ChoiceDialogUIController choiceDialogUIPrefab;
  public Blackout pinkBlackout;
  public Blackout redBlackout;
  public DateController date;
  public SharkController shark;
  public Stinger stingerPrefab;
  public GameObject defaultMusic;
  public GameObject attackMusic;

  [Header("Debug")]
  public Text hungerLevelText;
  public Button eatButton;
  public Button eventButton;
  public Dialog eventDialog;

  /// <summary>
  /// TransformToRichText puts these tags around each span marked with '*'.
  /// </summary>
  public string openingRichText = "<color=#ff0000ff>";
  public string closingRichText = "</color>";
  bool m_ended;

  public float endingTime = 4.0f;
  public float endingFadeTime = 4.0f;

  /// <summary>
  /// Raised by each node's hungerRaise on entry and lowered through ModifyHunger; only ModifyHunger
  /// floors it at zero.
  /// </summary>
  int m_hungerLevel;
  Dialog m_mainDialog, m_alternativeDialog;
  GameObject m_stingerHolder;

  Dialog GetActiveDialog() {
    return m_alternativeDialog != null ? m_alternativeDialog : m_mainDialog;
  }

  bool IsAlternativeDialog() {
    return m_alternativeDialog != null;
  }

  // Click on dialog panel.
  public void OnDialogPanelClicked() {
    if (IsEnded()) {
      return;
    }
    if (GetDialogType(GetActiveDialog()) == DialogType.Text) {
      TextDialog dialog = GetActiveDialog() as TextDialog;
      if (IsAlternativeDialog()) {
        // A side dialog whose next is null closes here, and SetAlternativeDialog(null) then
        // redraws the main dialog.
        SetAlternativeDialog(dialog.next);
      } else {
        // A main node with no next leaves the dialog where it is.
        if (dialog.next != null) {
          SetMainDialog(dialog.next);
        } else {
          Debug.LogWarning("Next dialog is null");
        }
      }
    }
  }

  // Click on choice elements.
  public void OnChoiceElementClicked(int _index) {
    if (IsEnded()) {
      return;
    }
    if (GetDialogType(GetActiveDialog()) == DialogType.Choice) {
      ChoiceDialog dialog = GetActiveDialog() as ChoiceDialog;
      // Hunger takes choices from the end: with 3 choices and hunger 1, indexes 0 and 1 follow
      // their next and index 2 opens eatDateDialog; at hunger 3 or more every index does.
      if (_index < dialog.choices.Length - m_hungerLevel) {
        if (IsAlternativeDialog()) {
          SetAlternativeDialog(dialog.choices[_index].next);
        } else {
          if (dialog.choices[_index].next != null) {
            SetMainDialog(dialog.choices[_index].next);
          } else {
            Debug.LogWarning("Next dialog is null");
          }
        }
      } else {
        if (eatDateDialog != null) {
          // The side dialog is cleared first so that the eat dialog is shown and drawn as the main
          // dialog.
          SetAlternativeDialog(null);
          SetMainDialog(eatDateDialog);
        } else {
         Debug.LogWarning("Next dialog is null");
        }
      }
    } else {
      Debug.LogError("DaFuq?");
    }
  }

  // Lifetime.

  void Start() {
    pinkBlackout.Trigger(false, 1.5f);

    eatButton.onClick.AddListener(() => { ModifyHunger(-1); });
    eventButton.onClick.AddListener(() => { SetAlternativeDialog(eventDialog); });

    // SetMainDialog reads startingDialog's fields without a null check, so this field must be
    // assigned.
    SetMainDialog(startingDialog);
  }

  void Update() {
    hungerLevelText.text = "Hunger Level: " + m_hungerLevel;
  }

  void SetMainDialog(Dialog _dialog) {
    m_mainDialog = _dialog;
    // The raise is added each time the node is entered, so going back to a node adds it again.
    m_hungerLevel += _dialog.hungerRaise;

    if (_dialog.meal != null) {
      _dialog.meal.Eat();
    }

    ApplyDialog(_dialog);

    // Finish game.
    TextDialog dialog = _dialog as TextDialog;
    // Only a text node can end the game; a choice node always leads somewhere.
    if (dialog != null && dialog.next == null) {
      StartCoroutine(EndGame());
    }
  }

  private IEnumerator EndGame() {
    // The flag is set before the wait, so clicks and side-dialog triggers are ignored for the
    // whole ending.
    m_ended = true;
    yield return new WaitForSeconds(endingTime);
    pinkBlackout.Trigger(true, endingFadeTime);
    yield return new WaitForSeconds(endingFadeTime);
    SceneManager.LoadScene("menu");
  }

  public void SetAlternativeDialog(Dialog _dialog) {
    if (_dialog != null) {
      m_alternativeDialog = _dialog;
      m_hungerLevel += _dialog.hungerRaise;

      if (_dialog.meal != null) {
        _dialog.meal.Eat();
      }

      ApplyDialog(m_alternativeDialog);
    } else {
      m_alternativeDialog = null;
      ApplyDialog(m_mainDialog);
    }
  }

  public Dialog GetAlternativeDialog() {
    return m_alternativeDialog;
  }

  void ApplyDialog(Dialog _dialog) {
    UnityTools.DestroyAllChildren(dialogParent);  // Wipe out previous dialogs.
    dialogPanel.SetColor(_dialog.character.color);
    nameText.text = "<b>" + _dialog.character.name + "</b>";

    date.SetState(_dialog.dateState);
    shark.SetState(_dialog.sharkState);

    // Music changes only when the wrong track is playing, so back-to-back nodes with the same flag
    // keep the track going instead of restarting it.
    if (_dialog.attackMusic && !attackMusic.gameObject.activeSelf) {
      attackMusic.SetActive(true);
      defaultMusic.SetActive(false);
      attackMusic.GetComponent<AudioSource>().Play();
    } else if (!_dialog.attackMusic && !defaultMusic.gameObject.activeSelf) {
      attackMusic.gameObject.SetActive(false);
      defaultMusic.gameObject.SetActive(true);
      foreach (AudioSource source in defaultMusic.GetComponentsInChildren<AudioSource>()) {
        source.Play();
      }
    }
    
    // Destroy stingers from previous dialog.
    if (m_stingerHolder != null) {
      // Destroying the holder also destroys its child stingers, which cuts off sounds still
      // playing from the previous node.
      Destroy(m_stingerHolder);
    }

    // Summon stingers.
    m_stingerHolder = new GameObject();
    m_stingerHolder.name = "DialogStingerHolder";
    for (int i = 0; i < _dialog.sounds.Length; i++) {
      Stinger stinger = Instantiate<Stinger>(stingerPrefab);
      stinger.SetAudioClip(_dialog.sounds[i].sound, _dialog.sounds[i].volume);
      stinger.transform.SetParent(m_stingerHolder.transform);  // grouping stingers into one holder
    }

    // Summon UI.
    switch (GetDialogType(GetActiveDialog())) {
      case DialogType.Text:
        TextDialog textDialog = GetActiveDialog() as TextDialog;
        TextDialogUIController textDialogUI = Instantiate<TextDialogUIController>(textDialogUIPrefab);
        textDialogUI.transform.SetParent(dialogParent, false);
        textDialogUI.SetDialog(textDialog);
        break;
      case DialogType.Choice:
        ChoiceDialog choiceDialog = GetActiveDialog() as ChoiceDialog;
        ChoiceDialogUIController choiceDialogUI = Instantiate<ChoiceDialogUIController>(choiceDialogUIPrefab);
        choiceDialogUI.transform.SetParent(dialogParent, false);
        // The choice UI gets the hunger level so it can show which choices hunger has taken over.
        choiceDialogUI.SetDialog(choiceDialog, m_hungerLevel);
        break;
    }
  }

  DialogType GetDialogType(Dialog _dialog) {
    // An 'as' cast gives null when the type does not match, which lets each check fall through to
    // the next one.
    TextDialog text = _dialog as TextDialog;
    if (text != null) {
      return DialogType.Text;
    }
    ChoiceDialog choice = _dialog as ChoiceDialog;
    if (choice != null) {
      return DialogType.Choice;
    }
    return DialogType.Unknown;
  }

  // Public.

  public void ModifyHunger(int _value) {
    m_hungerLevel += _value;
    // The level never goes below zero here: at hunger 1, ModifyHunger(-3) leaves 0.
    m_hungerLevel = Mathf.Max(m_hungerLevel, 0);
    // The redraw rebuilds the choice buttons against the new hunger level.
    ApplyDialog(GetActiveDialog());  // update with buttons
  }

  // Convert any sentence into RichText but only in bounds of dialog.
  // To use it write your text with * (after entire phrase is known)
  // then code automatically will set opening and closing tags.
  public string TransformToRichText(string _source) {
    string converted = string.Empty;
    bool isClosing = false;
    // Each '*' switches between the opening and closing tag and is dropped, so "a *b* c" becomes
    // "a " + openingRichText + "b" + closingRichText + " c". An unpaired last '*' leaves an
    // opening tag with no closing one.
    for (int i = 0; i < _source.Length; i++) {
      if (_source[i] == '*') {
        if (!isClosing) {
          converted += openingRichText;
        } else {
          converted += closingRichText;
        }
        isClosing = !isClosing;
        continue;
      }
      converted += _source[i];
    }

    return converted;
  }

  public int GetHungerLevel() {
    return m_hungerLevel;
  }

  public bool IsEnded() {
    return m_ended;
  }
}
