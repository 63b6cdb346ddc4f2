/// <summary>
/// Logical input actions numbered by position, from NONE 0 through alt 58, with COUNT 59 equal to
/// the number of members before it. Inserting a member mid-list shifts every later value, including
/// COUNT.
/// </summary>
public enum GameInput
{
    NONE,
    accept,
    back,
    option1,
    passTurn,
    prevTab,
    nextTab,
    openResearch,
    pause,
    optionDown,
    optionUp,
    optionLeft,
    optionRight,
    optionAgepedia,
    optionHints,
    focusCommonMenu,
    cameraZoomIn,
    cameraZoomOut,
    cameraPan,
    cameraDown,
    cameraLeft,
    cameraRight,
    cameraUp,
    moveDown,
    moveLeft,
    moveRight,
    moveUp,
    shift,
    recordGif,
    takeScreenshot,
    mainAction,
    secondaryAction,
    scrollAxis,
    ctrl,
    openBuildingMenuLast,
    openProphecy,
    openMemories,
    focusResources,
    focusPips,
    focusDomains,
    /// <summary>
    /// Analog inputs come in joystick and mouse pairs for cursor, pan and scroll; AnalogCameraZoom
    /// has a single entry.
    /// </summary>
    AnalogMoveCursor_Joystick,
    AnalogMoveCursor_Mouse,
    AnalogCameraPan_Joystick,
    AnalogCameraPan_Mouse,
    AnalogCameraZoom,
    AnalogScroll_Joystick,
    AnalogScroll_Mouse,
    scrollPrev,
    scrollNext,
    openBoons,
    agepediaBack,
    shiftToggle,
    nextInfoList,
    skipTutorial,
    showActionSlots,
    toggleMessageLog,
    renamePip,
    specialMenuAction,

    alt,

    COUNT
}
