namespace IDVR
{
	/// <summary>
	/// Array sizes used across the renderer and the OpenGL tools: three components of a colour or
	/// vector, four of an OpenGL colour or light parameter.
	/// </summary>
	public static class Module
	{
		public const int COLOR_COMPONENT_COUNT = 3;
		public const int VECTOR_COMPONENT_COUNT = 3;
		public const int MODEL_AMBIENT_PROPERTY_COUNT = 4;
		public const int DIFFUSE_PROPERTY_COUNT = 4;
		public const int SPECULAR_PROPERTY_COUNT = 4;
		public const int LIGHT_MODEL_COUNT = 4;
	}
}
