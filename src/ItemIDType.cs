/// <summary>
/// Explicit item ids listed out of numeric order; Magnet (106) comes after FallSave (203).
/// </summary>
public enum ItemIDType{
	Shield=200,
	FallSave=203,
	Magnet=106,
	Gift_DaoJu=9105,
	Gift_Avatar=9108,
		Gift_ChaoZhi=9109,
	Gift_TimeTeHui=9122,
}
