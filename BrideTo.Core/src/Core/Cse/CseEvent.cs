/*
 * Holds one event binding as plain settable properties: two flags that start false and four names
 * that stay null until assigned.
 */
namespace BrideTo.Core.Cse;

public class CseEvent
{
    public bool IsExEvent { get; set; } = false;
    public bool IsCustomEvent { get; set; } = false;
    public CseEvent() { }
    public string CseNameOfCsObjectExposingEvent { get; set; }  
    public string CseNameOfRoutedEvent { get; set; }
    public string CseNameOfAplEventHandlerFn { get; set; } 
    public string CseEventHandlerArgument { get; set; } 
}
