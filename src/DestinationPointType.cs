using UnityEngine;

/// <summary>
/// Destination point markers.
/// </summary>
public enum DestinationPointType {

	// Dirt Load
	ObjectiveTypeDirtLoad = 0,
	/// <summary>
	/// Numeric values are explicit so stored or serialized values keep their meaning.
	/// </summary>
	ObjectiveTypeDirtUnload = 1,
}
