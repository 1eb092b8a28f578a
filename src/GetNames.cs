using UnityEngine;

/// <summary>
/// Random player names for the floating tags over AI cars.
/// </summary>
public class GetNames
{
	static readonly string[] names = new string[] {
		"Alex", "Bella", "Carlos", "Dmitri", "Emma", "Felix", "Hana", "Ivan", "Julia", "Kenji",
		"Lucas", "Mia", "Noah", "Olga", "Pedro", "Sofia", "Tom", "Yuki", "Zara", "Wei"
	};

	public static string GetName ()
	{
		return names [Random.Range (0, names.Length)];
	}
}
