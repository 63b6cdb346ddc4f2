/// <summary>
/// Four music phases in order, PlayingClip to SecondSilence, numbered 0 to 3.
/// </summary>
public enum GameMusicPhase
{
   PlayingClip , FirstSilence , PauseClip , SecondSilence, 

}
