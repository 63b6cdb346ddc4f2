public class TutorialController
{
    public bool enabled;

    public bool IsEnabled() => enabled;
}
