/*
 * Names root, prefix, suffix, hyphen and infix as piece kinds.
 */
namespace ctn2xigt
{
    enum Token
    {
        ROOT,
        PREFIX,
        SUFFIX,
        HYPHEN,
        INFIX
    }
}
