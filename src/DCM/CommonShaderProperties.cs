namespace DCM {
	// Newly defined shader properties and their associated textures can be added at the end of the 
	// enum below.
	[System.Serializable]
	public enum CommonShaderProperties
	{
		/// <summary>
		/// Unity serializes this enum by its integer value, so inserting a member would shift the
		/// stored values of everything after it.
		/// </summary>
		_MainTex,		// Diffuse texture, including alpha transparancy
		_BumpMap,		// Normal map
		_Cube,			// HDR Cube Map
		_DecalTex,		// Decal overlay texture
		_Detail,		// Detailing texture overlaid onto the diffuse
		_ParallaxMap,	// Parallax map for increased detail
		Other 			// Used for all other (user created) shader properties
	}
}
