/*
 * Plain holder for four flags, a display name, a target object and a state object, each behind a
 * getter and setter with no checks. The static cor factory fills everything except the state
 * object, which stays null.
 */
using System.Runtime.CompilerServices;

internal partial class ComponentOptions
{
    private bool firstOption;
    private bool secondOption;
    private bool thirdOption;
    private bool fourthOption;
    private string name;
    private object target;
    private object state;

    [SpecialName]
    internal bool cok()
    {
        return firstOption;
    }

    [SpecialName]
    internal void com(bool value)
    {
        firstOption = value;
    }

    [SpecialName]
    internal bool con()
    {
        return secondOption;
    }

    [SpecialName]
    internal void coo(bool value)
    {
        secondOption = value;
    }

    [SpecialName]
    internal bool cop()
    {
        return thirdOption;
    }

    [SpecialName]
    internal void coq(bool value)
    {
        thirdOption = value;
    }

    /// <summary>
    /// Reads fourthOption, the field that cor(bool) writes. firstOption, which com(bool) writes, is
    /// read through cok().
    /// </summary>
    [SpecialName]
    internal bool com()
    {
        return fourthOption;
    }

    [SpecialName]
    internal void cor(bool value)
    {
        fourthOption = value;
    }

    [SpecialName]
    internal string coo()
    {
        return name;
    }

    [SpecialName]
    internal void cor(string value)
    {
        name = value;
    }

    [SpecialName]
    internal object coq()
    {
        return target;
    }

    [SpecialName]
    internal void coq(object value)
    {
        target = value;
    }

    [SpecialName]
    internal object cor()
    {
        return state;
    }

    [SpecialName]
    internal void cor(object value)
    {
        state = value;
    }

    /// <summary>
    /// Arguments map by name, not by position: third goes to thirdOption through coq(bool), and
    /// first goes to firstOption through com(bool).
    /// </summary>
    internal static ComponentOptions cor(object targetObject, string displayName, bool third, bool second, bool first, bool fourth)
    {
        ComponentOptions result = new ComponentOptions();
        result.coq(targetObject);
        result.cor(displayName);
        result.coq(third);
        result.coo(second);
        result.com(first);
        result.cor(fourth);
        return result;
    }
}
