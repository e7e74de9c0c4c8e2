/*
 * Holds four nullable strings and two flags as a mutable record, with no logic or validation.
 */
namespace AlbeTix.Cse;

public class CseEvent
{
    public string? CseNameOfCsObjectExposingEvent { get; set; }
    public string? CseNameOfRoutedEvent { get; set; }
    public string? CseNameOfAplEventHandlerFn { get; set; }
    public string? CseEventHandlerArgument { get; set; }
    /// <summary>
    /// Both flags default to false, and nothing here stops both being set at once.
    /// </summary>
    public bool IsExEvent { get; set; }
    public bool IsCustomEvent { get; set; }
}
