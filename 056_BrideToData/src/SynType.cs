using System;

namespace BrideTo.Data {
    /// <summary>
    /// The byte values follow declaration order from NoType at zero, so new kinds go at the end to
    /// keep stored values stable.
    /// </summary>
    public enum SynType : byte {
      NoType = 0 ,
      White,
      Char,
      String,
      Num,
      Key,
      Prim,
      QFn,
      QVar,
      Fn,
      Var,
      Label,
      LocQVar,
      LocFn,
      LocVar,
      CurFn,
      Undef,
      Comment,
      Diamond,
      NewLine,
      Error,
      Cmd,
      Cont,
      Escape,
      Output,
      Executing,
      Selected,
      DiffAddedCurr,
      DiffDiffsCurr,
      DiffDiffsOrig,
      DiffRemoveOrig,
    }
}
