/// <summary>
/// Weather kinds valued 0 to 3, which the driver uses as indices into its four textures, colours
/// and effect prefabs.
/// </summary>
public enum e_WeatherTypes
{
	eWT_Sunny,
	eWT_Cloudy,
	eWT_Rainy,
	eWT_Snowy
}
