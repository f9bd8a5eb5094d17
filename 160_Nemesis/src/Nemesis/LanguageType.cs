/*
 * Enumerates language types; None is 0 and English is explicitly 9.
 */
namespace Nemesis
{
    public enum LanguageType
    {
        None,
        English = 9
    }
}
