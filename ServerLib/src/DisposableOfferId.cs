/// <summary>
/// Ushort offer ids; zero is the default and the three real ids start at 3001.
/// </summary>
public enum DisposableOfferId : ushort
{
	DOI_DEFAULT	= 0,

	DOI_1		= 3001,
	DOI_2		= 3002,
	DOI_3		= 3003
};
