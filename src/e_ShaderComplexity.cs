/// <summary>
/// Two shader complexity levels, Simple having the value 0.
/// </summary>
public enum e_ShaderComplexity
{
	Simple,
	Complex
}
