/*
 * Two-level map from integer keys to alarm parameter templates.
 */
namespace Valreren.Framework.Business.Interfaces
{
    public class AlarmTemplateDictionary : DictionarySerializable<int, DictionarySerializable<int, IAlarmParamsTemplate>>
    {
    }
}
