using UnityEngine;

public class CloneController : MonoBehaviour {

	public enum Bundles
	{

		RenlaroStudios,
		Clone1,
		Clone2,
		Clone3

	}

	/// <summary>
	/// Only RenlaroStudios, or a value outside the enum, makes GetState return true; every clone
	/// returns false.
	/// </summary>
	public static Bundles CurrentState = Bundles.Clone3;

	public static bool GetState()
	{

		switch (CurrentState) 
		{

		case Bundles.Clone1:

			return false;

		case Bundles.Clone2:

			return false;

		case Bundles.Clone3:

			return false;

		case Bundles.RenlaroStudios:

			return true;

		default:

			return true;

		}
	}
}
