using System;
using UnityEngine;

/// <summary>
/// The build's version asset, Resources/ver: model.B is the version name shown on the loading screen
/// and sent to the server: a data asset (a ScriptableObject).
/// </summary>
public sealed class ProgramVersion : ScriptableObject
{
	[Serializable]
	public sealed class Model
	{
		// version name, e.g. "1.0.0"
		public string B = string.Empty;
	}

	public Model model = new Model();
}
