/// <summary>
/// The five languages that C_Sound.f_GetLang chooses from; ENG is its default.
/// </summary>
public class C_Enums
{
    public enum me_Local
    {
        ENG,
        FRA,
        ISP,
        PORT,
        RUS
    }
}
