/// <summary>
/// Values are implicit, EnginePlay 0 through RiderGoDown 9, so inserting a member renumbers every
/// later action.
/// </summary>
public enum KeyAction
{
    /// <summary>
    /// A key action that will toggle the play mode of SurfEngine
    /// </summary>
    EnginePlay,
    /// <summary>
    /// A key action that will toggle the pause mode of SurfEngine
    /// </summary>
    EnginePause,
    /// <summary>
    /// A key action that will trigger the single step update mode of SurfEngine
    /// </summary>
    EngineStep,
    /// <summary>
    /// A key action that will send back the camera to his origin point, both the front and the gopro.
    /// </summary>
    EngineReset,
    /// <summary>
    /// A key action that will select the "main" camera
    /// </summary>
    SelectFaceCamera,
    /// <summary>
    /// A key action that will select the "go pro" camera
    /// </summary>
    SelectGoProCamera,
    /// <summary>
    /// RiderGoLeft and RiderGoRight carry values 6 and 7 from declaration order; any stored or
    /// mapped value must follow that.
    /// </summary>
    RiderGoLeft,
    RiderGoRight,
    /// <summary>
    /// Increment the curent active paramter (for example the x position of your rider) in positive orientation. 
    /// Default has no effect
    /// </summary>
    RiderGoUp,
    /// <summary>
    /// Increment the curent active paramter (for example the x position of your rider) in negative orientation. 
    /// Default has no effect
    /// </summary>
    RiderGoDown
}
