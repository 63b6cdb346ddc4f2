/// <summary>
/// Two building classification enums: BuildingType holds eight broad categories, then UNDEFINED as
/// 8 and COUNT as 9. BuildingType2 holds finer subcategories, each prefixed with one of those
/// category names.
/// </summary>
public enum BuildingType
{
    Food,
    Raw,
    Crafts,
    Dwelling,
    Scale,
    Special,
    Culture,
    Tasks,
    UNDEFINED,
    COUNT
}


/// <summary>
/// Members are grouped by prefix rather than by value, so most carry explicit numbers. A member
/// without a number takes the previous value plus one; for example, Food_Fruits = 3 makes
/// Food_WheatProcessing 5. Values run 0 to 65 with 59 and 60 unassigned, and COUNT = 66 sits one
/// above Dwelling_Prison.
/// </summary>
public enum BuildingType2
{
    Dwelling_PipsBasic,
    Dwelling_PipsMiddle,
    Dwelling_Animal,
    Dwelling_Burial = 38,
    Dwelling_PipsNoble = 39,
    Dwelling_PipsPoor = 40,
    Dwelling_Center = 49,
    Dwelling_Prison = 65,

    Food_Fruits = 3,
    Food_AnimalProcessing,
    Food_WheatProcessing,
    Food_Hunting = 29,
    Food_Field = 30,
    Food_Water = 31,
    Food_Miscellaneous = 6,
    Food_Cooking = 50,
    Food_Gathering = 61,

    Crafts_Paper = 7,
    Crafts_Rope,
    Crafts_Jewelry,
    Crafts_Miscellaneous,
    Crafts_Fabric,
    Crafts_Clothing = 32,
    Crafts_Machines = 34,
    Crafts_Toolmaking = 51,
    Crafts_Spirits = 62,

    Raw_Mine = 12,
    Raw_WoodGathering,
    Raw_Woodwork,
    Raw_Metalwork,
    Raw_Miscellaneous,
    Raw_StoneGathering = 41,
    Raw_Storage = 63,

    Scale_Paganism = 17,
    Scale_Defense,
    Scale_Heat,
    Scale_Cold = 33,
    Scale_Serenity = 20,
    Scale_Health,
    Scale_Mixed,
    Scale_Apocalypse = 64,

    Special_Research = 23,
    Special_Guild,
    Special_Exploration,
    Special_Expansion = 46,
    Special_Trade = 26,
    Special_Task,
    Special_VIP = 35,
    Special_Bonus = 36,
    Special_Elder = 37,

    Culture_Justice = 42,
    Culture_Beauty,
    Culture_Arts,
    Culture_Leisure,
    Culture_Services = 47,
    Culture_Social = 48,

    Tasks_Terrains = 52,
    Tasks_Pavementing = 53,
    Tasks_Roads = 54,
    Tasks_Cleanup = 55,
    Tasks_Mods = 56,
    Scale_Research = 57,
    Scale_Nature,

    UNDEFINED = 28,
    COUNT = 66
}
