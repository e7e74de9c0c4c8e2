/*
 * A single shared drawing factory that creates 짷 objects and passes the check to them only when
 * the object's exact runtime type is 짷.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace RENNOTIA.Drawing.Xaml {
  class FactoryImpl : 蟶 {
    internal static readonly FactoryImpl apv = new FactoryImpl();
    FactoryImpl() { }
    internal static void apw() { }
    internal override 詥 蓕() { return new 짷(); }
    /// <summary>
    /// A subclass of 짷 or a null argument returns false without calling the object.
    /// </summary>
    internal override bool 蔮(詥 A_0, bool A_1, int A_2, 我 A_3) { return A_0 != null && A_0.GetType() == typeof(짷) && A_0.__nd3d5aef8d9089b9a45e08a37(A_1, A_2, A_3); }
  }
}
