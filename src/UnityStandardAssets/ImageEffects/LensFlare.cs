/*
 * Lens flare tweak and style choices, each pinned to a fixed integer value.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	// v3 legacy
	public enum TweakMode34
	{
		Basic = 0,
		Complex = 1,
	}

	// v3 legacy
	public enum LensflareStyle34
	{
		Ghosting = 0,
		Anamorphic = 1,
		Combined = 2,
	}
}
