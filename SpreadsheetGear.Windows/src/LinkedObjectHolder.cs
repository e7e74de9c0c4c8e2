/*
 * Stores four values behind accessor pairs with no checks: one __n26105a95c99d4febb64daa02 value,
 * one 䟱 value and two strings. cox is the setter name for three of them, so cox(string) writes cov
 * while coz(string) writes cou.
 */
using System.Runtime.CompilerServices;

internal partial class LinkedObjectHolder
{
    private 䟱 cot;
    private string cou;
    private string cov;

    [SpecialName]
    internal __n26105a95c99d4febb64daa02 cow()
    {
        return cos;
    }

    [SpecialName]
    internal void cox(__n26105a95c99d4febb64daa02 value)
    {
        cos = value;
    }

    [SpecialName]
    internal 䟱 coy()
    {
        return cot;
    }

    [SpecialName]
    internal void cox(䟱 value)
    {
        cot = value;
    }

    [SpecialName]
    internal string coz()
    {
        return cou;
    }

    [SpecialName]
    internal void coz(string value)
    {
        cou = value;
    }

    [SpecialName]
    internal string cox()
    {
        return cov;
    }

    [SpecialName]
    internal void cox(string value)
    {
        cov = value;
    }
}
