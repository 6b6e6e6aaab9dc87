/*
 * Drives the game the way a player would and checks the text that Player.Screen renders. Each test
 * registers the scenes, then loads one. Player.Run advances time in seconds, and Click, Hover and
 * Leave act on objects by name. Some tests change scene data directly, such as a choice's next
 * dialog, a hunger raise or a blur amplitude, and then check how the game reacts. Log captures
 * console warnings written while one action runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

// #GameTests
// One test for each thing the game does, played through the example's scenes, then the rules they rest on.
public class GameTests {
  /// <summary>
  /// The screen is rendered again on every read, so each assertion sees the state left by the calls
  /// just before it.
  /// </summary>
  static string Screen => Player.Screen();

  /// <summary>
  /// Runs a tenth of a second of the main scene before any test reads it, then hands back its
  /// DialogManager so tests can inspect or change the dialog state.
  /// </summary>
  static DialogManager PlayMain() {
    Scenes.Register();
    Player.Load("main");
    Player.Run(0.1f);
    return Object.FindObjectOfType<DialogManager>();
  }

  /// <summary>
  /// The casts expect the starting dialog to be a TextDialog whose next is a ChoiceDialog, which
  /// the dialog test shows as the "What shall we talk about?" menu; any other shape throws
  /// InvalidCastException.
  /// </summary>
  static ChoiceDialog Topic(DialogManager _manager) => (ChoiceDialog)((TextDialog)_manager.startingDialog).next;

  /// <summary>
  /// Points Console.Out at a StringWriter for the length of the action, then puts the previous
  /// writer back and returns everything that was written.
  /// </summary>
  static string Log(System.Action _action) {
    var log = new StringWriter();
    TextWriter output = System.Console.Out;
    System.Console.SetOut(log);
    _action();
    System.Console.SetOut(output);
    return log.ToString();
  }

  [Fact]
  public void MenuFadesInAndStartLoadsMainIgnoringClicksDuringFades() {
    Scenes.Register();
    Player.Load("menu");
    Assert.Contains("BlackoutImage: image alpha 1", Screen);
    // This click lands while the opening fade from alpha 1 is still running, so 1.6 seconds later
    // the scene is still the menu.
    Player.Click("StartGame");
    Player.Run(1.6f);
    Assert.StartsWith("[menu]", Screen);
    Assert.Contains("BlackoutImage: image alpha 0", Screen);
    Player.Click("StartGame");
    // Credits is clicked while the StartGame fade-out runs, and the scene that loads is main, not
    // credits.
    Player.Click("Credits");
    Player.Run(1.6f);
    Assert.StartsWith("[main]", Screen);
  }

  [Fact]
  public void CreditsFadeInFromMenuAndGoBack() {
    Scenes.Register();
    Player.Load("menu");
    Player.Run(1.6f);
    Player.Click("Credits");
    Player.Run(1.6f);
    Assert.StartsWith("[credits]", Screen);
    // Right after the switch the credits blackout is still nearly opaque, and another 1.6 seconds
    // brings its alpha to 0.
    Assert.InRange(Object.FindObjectOfType<Blackout>().blackout.color.a, 0.9f, 1.0f);
    Player.Run(1.6f);
    Assert.Contains("BlackoutImage: image alpha 0", Screen);
    Player.Click("Menu");
    Player.Run(1.6f);
    Assert.StartsWith("[menu]", Screen);
  }

  [Fact]
  public void DialogShowsSpeakerTextAndChoicesAndFollowsClicks() {
    DialogManager manager = PlayMain();
    Assert.Contains("Name: \"<b>Date</b>\"", Screen);
    Assert.Contains("\"Hi! I'm so <color=#ff0000ff>glad</color> we finally met.\"", Screen);
    // The dialog panel takes the colour of the speaking character.
    Assert.Equal(manager.startingDialog.character.color, manager.dialogPanel.GetComponent<UnityEngine.UI.Image>().color);
    Player.Click("DialogPanel");
    Assert.Contains("\"What shall we talk about?\"", Screen);
    Assert.Contains("\"1 - Your <color=#ff0000ff>outfit</color>\"", Screen);
    Assert.Contains("\"3 - Goodbye\"", Screen);
    // Choice numbers start at 1, so this picks the second entry, hobbies.
    Player.Click("Choice", 2);
    Assert.Contains("\"I <color=#ff0000ff>swim</color> a lot, and you?\"", Screen);
    Player.Click("DialogPanel");
    // With the outfit choice pointing nowhere, clicking it logs a warning and leaves the topic
    // menu on screen.
    Topic(manager).choices[0].next = null;
    Assert.Contains("warning: Next dialog is null", Log(() => Player.Click("Choice", 1)));
    Assert.Contains("\"1 - Your <color=#ff0000ff>outfit</color>\"", Screen);
  }

  [Fact]
  public void HungerRisesTurnsLastChoicesIntoEatingAndTheEatButtonLowersIt() {
    DialogManager manager = PlayMain();
    Player.Click("DialogPanel");
    Player.Click("Choice", 1);
    Player.Click("DialogPanel");
    // One visit to the outfit topic raises hunger to 1. That turns the last of the three choices
    // into "EAT HIM!", and at level 3 the first choice has turned as well.
    Assert.Contains("Hunger Level: 1", Screen);
    Assert.Contains("\"2 - Your hobbies\"", Screen);
    Assert.Contains("\"3 - EAT HIM!\"", Screen);
    Player.Click("Eat");
    Player.Click("Eat");
    Assert.Contains("Hunger Level: 0", Screen);
    Assert.Contains("\"3 - Goodbye\"", Screen);
    manager.ModifyHunger(3);
    Assert.Contains("\"1 - EAT HIM!\"", Screen);
    Player.Click("Choice", 1);
    Assert.Contains("\"<color=#ff0000ff>CHOMP!</color>\"", Screen);
  }

  [Fact]
  public void TheLastDialogEndsTheGameAndFadesBackToTheMenu() {
    DialogManager manager = PlayMain();
    Player.Click("DialogPanel");
    Player.Click("Choice", 3);
    // Clicking on after Goodbye ends the game without the null-dialog warning, and side dialogs no
    // longer open.
    Assert.DoesNotContain("warning", Log(() => Player.Click("DialogPanel")));
    Player.Click("Musician");
    Assert.Null(manager.GetAlternativeDialog());
    // The pink fade is still clear after 4 seconds, partly opaque at 6, and has loaded the menu by
    // 8.1.
    Player.Run(4.0f);
    Assert.Equal(0.0f, manager.pinkBlackout.blackout.color.a, 2);
    Player.Run(2.0f);
    Assert.InRange(manager.pinkBlackout.blackout.color.a, 0.2f, 0.8f);
    Player.Run(2.1f);
    Assert.StartsWith("[menu]", Screen);
  }

  [Fact]
  public void SideDialogsOpenOverTheMainOneAndCloseBackToIt() {
    PlayMain();
    // Hovering the musician shows the teeth cursor, and leaving him restores the default one.
    Player.Hover("Musician");
    Assert.Contains("cursor: teeth", Screen);
    Player.Click("Event");
    Player.Click("Musician");
    Assert.Contains("\"Oh, a waiter!\"", Screen);
    // Closing a side dialog brings back the main dialog text that was showing before it.
    Player.Click("DialogPanel");
    Assert.Contains("\"Hi! I'm so", Screen);
    Player.Click("Musician");
    Assert.Contains("\"2 - Let him play\"", Screen);
    Player.Click("Choice", 2);
    Assert.Contains("\"Hi! I'm so", Screen);
    Player.Leave("Musician");
    Assert.Contains("cursor: default", Screen);
  }

  [Fact]
  public void EatingTheMusicianFlashesFeedsAndSilencesHim() {
    DialogManager manager = PlayMain();
    MusicianController musician = Object.FindObjectOfType<MusicianController>();
    manager.ModifyHunger(1);
    Player.Click("Musician");
    Player.Click("Choice", 1);
    // Eating the musician flashes the red blackout, resets hunger to 0, stops his shaking and
    // music and shows his bones. After that the musician no longer takes clicks.
    Assert.InRange(manager.redBlackout.blackout.color.a, 0.9f, 1.0f);
    Assert.Equal(0, manager.GetHungerLevel());
    Assert.False(musician.GetComponent<Shaky>().enabled);
    Assert.Contains("Bones: sprite bones", Screen);
    Assert.DoesNotContain("playing piano_loop", Screen);
    Player.Click("DialogPanel");
    Assert.False(Player.Click("Musician"));
  }

  [Fact]
  public void KidsWalkInTurnsStandStillInSideDialogsAndCanBeEaten() {
    PlayMain();
    Player.Run(5.0f);
    // The first kid appears 5 seconds in at x 8 and is at x 3 on the other step sprite 1.6 seconds
    // later. It is gone 4.5 seconds after that, and the next kid starts from the other side at x
    // -8.
    Assert.Contains("Running: sprite kid_step1 at x 8", Screen);
    Player.Run(1.6f);
    Assert.Contains("Running: sprite kid_step2 at x 3", Screen);
    Player.Run(4.5f);
    Assert.DoesNotContain("Kid(Clone)", Screen);
    Player.Run(5.0f);
    Assert.Contains("Running: sprite kid_step1 at x -8", Screen);
    Player.Click("Kid");
    // While the kid's side dialog is open the kid stays at x -8 and keeps its sprite; its first
    // choice kills it there.
    Player.Run(3.0f);
    Assert.Contains("Running: sprite kid_step1 at x -8", Screen);
    Player.Click("Choice", 1);
    Assert.Contains("Dead: sprite kid_dead at x -8", Screen);
  }

  [Fact]
  public void DialogStatesShowOnTheDateAndSharkAndHungerShowsOnTheShark() {
    PlayMain();
    Player.Click("DialogPanel");
    Player.Click("Choice", 1);
    // The outfit reply swaps the date's default sprite for the blush one and the shark's calm
    // hunger sprite for peckish.
    Assert.Contains("blush: sprite date_blush", Screen);
    Assert.DoesNotContain("sprite date ", Screen);
    Assert.Contains("Peckish: sprite peckish", Screen);
    Assert.DoesNotContain("Calm:", Screen);
    Assert.Contains("Stinger(Clone): playing growl", Screen);
    Player.Click("DialogPanel");
    Player.Click("Choice", 2);
    Assert.Contains("grin: sprite shark_grin", Screen);
    Assert.Contains("default: sprite date at", Screen);
    Assert.Contains("Starving: sprite starving", Screen);
  }

  [Fact]
  public void DialogsSwitchTheMusicAndPlayTheirStingers() {
    PlayMain();
    Assert.Contains("Bass: playing bass", Screen);
    Player.Click("DialogPanel");
    Player.Click("Choice", 1);
    // A stinger plays at volume 0.8 and is replaced when the next dialog starts its own. None is
    // left 1.1 seconds later.
    Assert.Equal(0.8f, Object.FindObjectOfType<Stinger>().GetComponent<AudioSource>().volume, 3);
    Assert.Contains("Stinger(Clone): playing giggle", Screen);
    Player.Click("DialogPanel");
    Assert.DoesNotContain("giggle", Screen);
    Assert.Contains("Stinger(Clone): playing growl", Screen);
    Player.Run(1.1f);
    Assert.Null(Object.FindObjectOfType<Stinger>());
    Player.Click("Choice", 2);
    // The attack music replaces the bass, and the dialog after it replaces the attack music with
    // the melody.
    Assert.Contains("AttackMusic: playing attack", Screen);
    Assert.DoesNotContain("playing bass", Screen);
    Player.Click("DialogPanel");
    Assert.Contains("Melody: playing melody", Screen);
    Assert.DoesNotContain("playing attack", Screen);
  }

  [Fact]
  public void HangoverRampsTheBlurUpAndSwingsItThenDownWithinItsClamp() {
    PlayMain();
    HangoverController hangover = Object.FindObjectOfType<HangoverController>();
    Material blur = hangover.textBlur.blurMaterial;
    Player.Click("Hangover");
    Assert.Contains("Label: \"Toggle Hangover: On\"", Screen);
    // With the hangover on, the blur is 2.5 after 0.48 seconds and 1.5 a second later. Turning it
    // off brings it back to 0 within 0.2 seconds.
    Player.Run(0.48f);
    Assert.Equal(2.5f, blur.GetFloat("_blurSizeXY"), 2);
    Player.Run(1.0f);
    Assert.Equal(1.5f, blur.GetFloat("_blurSizeXY"), 2);
    Player.Click("Hangover");
    Player.Run(0.2f);
    Assert.Contains("Label: \"Toggle Hangover: Off\"", Screen);
    Assert.Equal(0.0f, blur.GetFloat("_blurSizeXY"));
    // Even with the amplitude raised to 30, the blur stops at 20.
    hangover.maxAmplitude = 30.0f;
    Player.Click("Hangover");
    Player.Run(2.0f);
    Assert.Equal(20.0f, blur.GetFloat("_blurSizeXY"));
  }

  [Fact]
  public void ShakyObjectsTiltBetweenBothSidesEveryBeat() {
    PlayMain();
    Player.Run(1.0f);
    // Shaky objects tilt to 10 degrees at one second and to -10 a second later.
    Assert.Contains("Musician: sprite piano at x 0 turned 10", Screen);
    Player.Run(1.0f);
    Assert.Contains("Musician: sprite piano at x 0 turned -10", Screen);
  }

  [Fact]
  public void ClosingASideDialogDoesNotRaiseHungerAgainAndAMealIsEatenOnce() {
    DialogManager manager = PlayMain();
    manager.eventDialog.hungerRaise = 1;
    Player.Click("Event");
    Player.Click("DialogPanel");
    // Opening and closing a side dialog whose hungerRaise is 1 raises hunger only once.
    Assert.Equal(1, manager.GetHungerLevel());
    manager.ModifyHunger(2);
    TextDialog meal = (TextDialog)Object.FindObjectOfType<AlternativeDialogTrigger>().dialog.GetComponent<ChoiceDialog>().choices[0].next;
    manager.SetAlternativeDialog(meal);
    // The musician's meal dialog is set twice, yet hunger ends at 2, so the second call does not
    // eat again.
    manager.SetAlternativeDialog(meal);
    Assert.Equal(2, manager.GetHungerLevel());
  }

  [Fact]
  public void RichTextWrapsEachPhraseAndLeavesAnOddAsteriskOpen() {
    DialogManager manager = PlayMain();
    Assert.Equal("plain", manager.TransformToRichText("plain"));
    // Each pair of asterisks becomes a red colour tag around the phrase. A lone asterisk opens a
    // tag that is never closed, as with "c" here.
    Assert.Equal("a <color=#ff0000ff>b</color> <color=#ff0000ff>c", manager.TransformToRichText("a *b* *c"));
  }
}
