/*
 * Serializable product entry with a name, an id and a consumable flag.
 */
using System;

namespace Sdkbox {
	[System.Serializable]
	public struct ProductDescription
	{
		public string name;
		public string id;
		public bool consumable;
	}
}
