/*
 * A serializable Unity asset object that holds a list of textures.
 */
using System;

[Serializable]
public class RealmImages : UnityEngine.ScriptableObject
{
	public System.Collections.Generic.List<UnityEngine.Texture> Textures;
}
