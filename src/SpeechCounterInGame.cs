/// <summary>
/// In-level gate: CanSpeak turns true on every second to fourth read.
/// </summary>
public class SpeechCounterInGame : SpeechCounter<SpeechCounterInGame> {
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
