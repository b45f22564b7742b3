/// <summary>
/// Gift ids as ints: none 0, FreeA/FreeB 9991–9992, the others 9001–9007.
/// </summary>
public enum GiftType : int{
	none=0,
	FreeA=9991,
	FreeB=9992,
	TeHui=9000+1,
	ChaoZhi=9000+2,
	TuHao=9000+3,
	DaoJu=9000+4,
	HuDun=9000+5,
	
	TSTeHui=9000+6,
	TSJiuYuan=9000+7,
}
