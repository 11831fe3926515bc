using UnityEngine;


namespace HWRWeaponSystem
{
	// Stores damage and owner data for the damage that an impact causes
	public struct DamagePack
	{
		/// <summary>
		/// Amount of damage dealt by this impact.
		/// </summary>
		public int Damage;
		/// <summary>
		/// Object that caused the damage.
		/// </summary>
		public GameObject Owner;
	}


	// Static management object
	public static class WeaponSystem
	{		
		/// <summary>
		/// Holds the shared projectile pool; stays null until something assigns it.
		/// </summary>
		public static ObjectPoolManager Pool = null;
	}
}
