/// <summary>
/// After-level gate: CanSpeak turns true on every second to fourth read.
/// </summary>
public class SpeechCounterAfterGame : SpeechCounter<SpeechCounterAfterGame> {
  protected override int levelsNeededMinimum {
    get {
      return 1;
    }
  }

  protected override int levelsNeededMaximum {
    get {
      return 3;
    }
  }
}
