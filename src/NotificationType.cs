/// <summary>
/// Values are explicit and out of declaration order; every value from 0 to 9 appears except 8.
/// </summary>
public enum NotificationType
{
    death_nofood,   //0
    death_event, //1
    death_ruins, //2

    pip_disappear = 9, //9
    pip_newborn = 3,  //3
    pip_adult,  //4


    new_home = 7, //7
    NONE = 5,           //5
    MAX             //6
}
