using UnityEngine;

namespace ChartboostSDK {
/// <summary>
/// Members take implicit values 0 to 2 in declaration order, so reordering changes them.
/// </summary>
public enum CBStatusBarBehavior {
    /// <summary>
    /// Status bar is ignored, this is the default Chartboost behavior
    /// </summary>
    Ignore,
    /// <summary>
    /// Status bar is hidden unless using buttons
    /// </summary>
    RespectButtons,
    /// <summary>
    /// Status bar is always forced to be hidden
    /// </summary>
    Respect
}
	
/// <summary>
/// Values follow declaration order from 0.
/// </summary>
public enum CBClickError {
    /// <summary>
    /// Error with the URI
    /// </summary>
    UriInvalid,
    /// <summary>
    /// Error with the URI handler
    /// </summary>
    UriUnrecognized,
    /// <summary>
    /// Age gate failure
    /// </summary>
    AgeGateFailure,
    /// <summary>
    /// An unexpected internal error
    /// </summary>
    Internal
}

/// <summary>
/// Numbering starts at 1, so default(CBLevelType), which is 0, is not a named member.
/// </summary>
public enum CBLevelType {
	HIGHEST_LEVEL_REACHED = 1,
	CURRENT_AREA = 2,
	CHARACTER_LEVEL = 3,
	OTHER_SEQUENTIAL = 4,
	OTHER_NONSEQUENTIAL = 5
}
	
}
