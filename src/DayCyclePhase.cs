/// <summary>
/// Four day phases numbered 0 to 3, with COUNT equal to 4.
/// </summary>
public enum DayCyclePhase { Morning, Afternoon, Night, PostMidNight, COUNT }
