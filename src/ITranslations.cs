/*
 * Looks up localized display strings by their numeric identifier.
 */
namespace Wizards
{
    public interface ITranslations
    {
        string GetStringById(int index);
    }
}
