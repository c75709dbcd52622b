/*
 * Lists the part-of-speech labels a word can carry, with separate Undefined and NoPOS values.
 */
namespace ctn2xigt
{
    public enum POS
    {
        adv,
        adj,
        n,
        v,
        dem,
        det,
        interj,
        interrog,
        onom,
        proform,
        pro,
        prt,
        quant,
        subordconn,
        Undefined,
        vi,
        vt,
        gm,
        num,
        NoPOS
    }
}
