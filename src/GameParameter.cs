public class GameParameter<T>
{
}
