using UnityEngine;

/// <summary>
/// Goal detector in front of the right goal; it goes back to its start as the left one does.
/// </summary>
public class goalDetectorRightScript : goalDetectorLeftScript {
}
