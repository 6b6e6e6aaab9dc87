using UnityEngine;
using UnityEngine.UI;

// #Scenes
// Builds the game's scenes as their Unity scenes hold them, with blank art and silent sounds.
public static class Scenes {
  public static void Register() {
    Player.Register("menu", MenuScene);
    Player.Register("credits", CreditsScene);
    Player.Register("main", MainScene);
  }

  static void MenuScene() {
    Add<Blackout>("Blackout").blackout = Add<Image>("BlackoutImage");
    MenuController menu = Add<MenuController>("Menu");
    menu.startGameButton = Add<Button>("StartGame");
    menu.creditsButton = Add<Button>("Credits");
  }

  static void CreditsScene() {
    Add<Blackout>("Blackout").blackout = Add<Image>("BlackoutImage");
    CreditsMenuController credits = Add<CreditsMenuController>("CreditsController");
    Add<Button>("Menu").onClick.AddListener(credits.GoToMenu);
  }

  static void MainScene() {
    Camera camera = Add<Camera>("Camera");
    Add<TeethMouseController>("TeethMouse").teeth = new Texture2D { name = "teeth" };

    // The dialog panel, its prefabs and the overlays.
    DialogManager manager = Add<DialogManager>("DialogManager");
    Button panel = Add<Button>("DialogPanel");
    panel.onClick.AddListener(manager.OnDialogPanelClicked);
    panel.gameObject.AddComponent<Image>();
    manager.dialogPanel = panel.gameObject.AddComponent<DialogPanelController>();
    manager.nameText = Add<Text>("Name", panel.transform);
    manager.dialogParent = (RectTransform)new GameObject("Dialogs", typeof(RectTransform)).transform;
    manager.dialogParent.SetParent(panel.transform);
    manager.textDialogUIPrefab = Player.Asset(Add<TextDialogUIController>("TextUI"));
    manager.textDialogUIPrefab.text = manager.textDialogUIPrefab.gameObject.AddComponent<Text>();
    manager.choiceDialogUIPrefab = Player.Asset(Add<ChoiceDialogUIController>("Question"));
    manager.choiceDialogUIPrefab.text = manager.choiceDialogUIPrefab.gameObject.AddComponent<Text>();
    manager.choiceDialogUIPrefab.choicesParent = manager.choiceDialogUIPrefab.transform;
    ChoiceElementUIController choice = Player.Asset(Add<ChoiceElementUIController>("Choice"));
    choice.gameObject.AddComponent<Button>();
    choice.text = choice.gameObject.AddComponent<Text>();
    manager.choiceDialogUIPrefab.choiceElementPrefab = choice;
    manager.stingerPrefab = Player.Asset(Add<Stinger>("Stinger"));
    manager.stingerPrefab.gameObject.AddComponent<AudioSource>();
    manager.pinkBlackout = Overlay("PinkBlackout", new Color(1.0f, 0.6f, 0.8f), true);
    manager.redBlackout = Overlay("RedBlackout", new Color(1.0f, 0.0f, 0.0f), false);

    // The shark and the date, with their states.
    manager.date = Add<DateController>("Date");
    manager.date.defaultState = Sprite("default", "date", manager.date.transform);
    Sprite("blush", "date_blush", manager.date.transform);
    manager.shark = Add<SharkController>("Shark");
    manager.shark.defaultState = Sprite("default", "shark", manager.shark.transform);
    Sprite("grin", "shark_grin", manager.shark.transform);
    manager.shark.hungerStates = new[] { Sprite("Calm", "calm", null), Sprite("Peckish", "peckish", null), Sprite("Starving", "starving", null) };
    manager.shark.hungerSounds = new[] { null, new AudioClip("growl", 1.0f), new AudioClip("roar", 2.0f) };
    manager.shark.hungerStates[1].SetActive(false);
    manager.shark.hungerStates[2].SetActive(false);

    // Music, off until the first dialog picks its track.
    manager.defaultMusic = new GameObject("DefaultMusic");
    Music("Bass", "bass", manager.defaultMusic.transform);
    Music("Melody", "melody", manager.defaultMusic.transform);
    manager.attackMusic = Music("AttackMusic", "attack", null).gameObject;
    manager.defaultMusic.SetActive(false);
    manager.attackMusic.SetActive(false);

    // The story.
    Character shark = Speaker("SharkSpeaker", "Shark", new Color(0.3f, 0.5f, 1.0f));
    Character date = Speaker("DateSpeaker", "Date", new Color(1.0f, 0.6f, 0.8f));
    ChoiceDialog question = Ask("TopicDialog", date, "What shall we talk about?");
    manager.startingDialog = Say("HelloDialog", date, "Hi! I'm so *glad* we finally met.", question);
    TextDialog compliment = Say("ComplimentDialog", shark, "You look *delicious* tonight.", question);
    compliment.hungerRaise = 1;
    compliment.dateState = "blush";
    compliment.sounds = new[] { new Dialog.DialogSound { sound = new AudioClip("giggle", 1.0f), volume = 80.0f } };
    TextDialog hobbies = Say("HobbiesDialog", date, "I *swim* a lot, and you?", question);
    hobbies.hungerRaise = 1;
    hobbies.sharkState = "grin";
    hobbies.attackMusic = true;
    question.choices = new[] { Choice("Your *outfit*", compliment), Choice("Your hobbies", hobbies), Choice("Goodbye", Say("GoodbyeDialog", date, "Bye, then!", null)) };
    manager.eatDateDialog = Say("ChompDialog", shark, "*CHOMP!*", null);
    manager.hungerLevelText = Add<Text>("HungerLevel");
    manager.eatButton = Add<Button>("Eat");
    manager.eventButton = Add<Button>("Event");
    manager.eventDialog = Say("WaiterDialog", date, "Oh, a waiter!", null);

    // The musician.
    MusicianController musician = Add<MusicianController>("Musician");
    musician.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "piano" };
    musician.gameObject.AddComponent<Collider2D>();
    musician.gameObject.AddComponent<Shaky>();
    musician.defaultState = Sprite("Playing", "musician", musician.transform);
    musician.eatenState = Sprite("Bones", "bones", musician.transform);
    musician.eatenState.SetActive(false);
    musician.pianoLoop = Music("PianoLoop", "piano_loop", musician.transform).gameObject;
    musician.pianoLoop.GetComponent<AudioSource>().Play();
    TextDialog eatMusician = Say("MusicianMealDialog", shark, "A *crunchy* pianist.", null);
    eatMusician.meal = musician;
    ChoiceDialog musicianDialog = Ask("MusicianDialog", shark, "The pianist smells *tasty*.");
    musicianDialog.choices = new[] { Choice("Have a bite", eatMusician), Choice("Let him play", null) };
    musician.gameObject.AddComponent<AlternativeDialogTrigger>().dialog = musicianDialog;

    // The kids.
    KidSpawner spawner = Add<KidSpawner>("Spawner");
    spawner.kidPrefab = Player.Asset(Add<KidController>("Kid"));
    spawner.kidPrefab.frames = new[] { new Sprite { name = "kid_step1" }, new Sprite { name = "kid_step2" } };
    spawner.kidPrefab.runningObject = Sprite("Running", "kid_step1", spawner.kidPrefab.transform).GetComponent<SpriteRenderer>();
    spawner.kidPrefab.deadObject = Sprite("Dead", "kid_dead", spawner.kidPrefab.transform).GetComponent<SpriteRenderer>();
    spawner.kidPrefab.deadObject.gameObject.SetActive(false);
    spawner.kidPrefab.gameObject.AddComponent<AlternativeDialogTrigger>();
    spawner.kidPrefab.gameObject.AddComponent<Collider2D>();
    // Kids walk away from the side they are named for, so each crosses the screen.
    spawner.leftSpawningPoint = Add<Transform>("LeftSpawningPoint");
    spawner.leftSpawningPoint.position = new Vector3(8.0f, 0.0f, 0.0f);
    spawner.rightSpawningPoint = Add<Transform>("RightSpawningPoint");
    spawner.rightSpawningPoint.position = new Vector3(-8.0f, 0.0f, 0.0f);
    spawner.kidDialogMeal = Say("PasserbyMealDialog", shark, "*Gulp.*", null);
    spawner.kidDialogStart = Ask("PasserbyDialog", shark, "A kid runs by.");
    ((ChoiceDialog)spawner.kidDialogStart).choices = new[] { Choice("Snack time", spawner.kidDialogMeal) };

    // The hangover.
    HangoverController hangover = Add<HangoverController>("Hangover");
    hangover.debugButton = hangover.gameObject.AddComponent<Button>();
    Add<Text>("Label", hangover.transform);
    hangover.textBlur = Add<TextBlurController>("TextBlur");
    hangover.textBlur.gameObject.AddComponent<Image>();
    hangover.textBlur.blurMaterial = new Material { name = "blur" };
  }

  static T Add<T>(string _name, Transform _parent = null) where T : Component {
    var gameObject = new GameObject(_name);
    gameObject.transform.SetParent(_parent);
    return typeof(T) == typeof(Transform) ? (T)(Component)gameObject.transform : gameObject.AddComponent<T>();
  }

  static GameObject Sprite(string _name, string _sprite, Transform _parent) {
    SpriteRenderer renderer = Add<SpriteRenderer>(_name, _parent);
    renderer.sprite = new Sprite { name = _sprite };
    return renderer.gameObject;
  }

  static AudioSource Music(string _name, string _clip, Transform _parent) {
    AudioSource source = Add<AudioSource>(_name, _parent);
    source.clip = new AudioClip(_clip, 600.0f);
    return source;
  }

  static Blackout Overlay(string _name, Color _color, bool _on) {
    Blackout blackout = Add<Blackout>(_name);
    blackout.blackout = blackout.gameObject.AddComponent<Image>();
    blackout.color = _color;
    blackout.defaultState = _on;
    return blackout;
  }

  static Character Speaker(string _object, string _name, Color _color) {
    Character character = Add<Character>(_object);
    character.name = _name;
    character.color = _color;
    return character;
  }

  static TextDialog Say(string _name, Character _character, string _text, Dialog _next) {
    TextDialog dialog = Add<TextDialog>(_name);
    dialog.character = _character;
    dialog.text = _text;
    dialog.next = _next;
    dialog.sounds = new Dialog.DialogSound[0];
    // Unity's inspector holds empty strings, not nulls.
    dialog.dateState = dialog.sharkState = "";
    return dialog;
  }

  static ChoiceDialog Ask(string _name, Character _character, string _text) {
    ChoiceDialog dialog = Add<ChoiceDialog>(_name);
    dialog.character = _character;
    dialog.text = _text;
    dialog.sounds = new Dialog.DialogSound[0];
    // Unity's inspector holds empty strings, not nulls.
    dialog.dateState = dialog.sharkState = "";
    return dialog;
  }

  static ChoiceDialog.Choice Choice(string _text, Dialog _next) {
    return new ChoiceDialog.Choice { text = _text, next = _next };
  }
}
