/// <summary>
/// Flow and Snowball keep running over turns; Temp fires once during a phase.
/// </summary>
public enum FlowType
{
    Flow, // Ongoing things, state dependant : Starting, incrementing ans decreasing (hunger, fire etc...)
    Temp, // Triggered once during any phase : pips growing, cooking etc...
    Snowball,  // ongoing flow until a condition is met nature boon growing, bad pip actions, deforestation, maybe illness etc...
    Seasonal,
}
