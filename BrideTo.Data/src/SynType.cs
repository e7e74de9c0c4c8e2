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
      // Kinds the session's editors (AlbeTix.APL64WpfSession) test for: statement prefixes, pending and end marks, and
      // the token and name classes of their own colouring.
      PendingOK,
      End,
      Immediate,
      Statement,
      Delimiter,
      DynaVar,
      StrandedFn,
      DA,
      Axis,
      Guards,
      Conditions,
      ClgVar,
      LeftAssign,
      InlineCommentStart,
      InlineCommentResultIndicator,
      TknColonAssignArrow,
      // Other names the parts use for the same kinds (aliases; they add no stored value).
      NUMx = Num, STRING = String, STR_Q = String, CHARS = Char, Chars = Char, CHINT2 = Char, WHITE = White, Keyword = Key,
      Paren = Prim, PunctuationHighlight = Prim, OPR = Prim, QUAD = QFn, CONST = QVar, ARRAY = QVar, FunctionID = Fn, NameFunction = Fn, Locked = Fn,
      DataID = Var, Name = Var, IDNOUN = Var, LocalLHSID = LocVar, NameVariable = LocVar, FunctionLHSID = LocFn, NameDfn = LocFn, Parens = Selected,
      Undf = Undef, REMARK = Comment, LineComment = Comment, Stop = Comment, EOS = Diamond, Break = NewLine, NEWLINE = NewLine, ERROR = Error,
      Command = Cmd, CONTINUATION = Cont, UNI_ESCAPE = Escape, Unknown = NoType, Syntax = NoType, UNCLASSIFIED = NoType,
      // The colour-entry names of the session options (AlbeTix.SessionConfigOpts).
      CE_BLANK = White, CONSTCH = Char, CE_ERRORP = Error, CE_COMM = Comment, CTLNAME = Key, CE_EXHC = CurFn, CE_EXTC = Diamond,
      CE_DIC_CUR_ADD = DiffAddedCurr, CE_DIC_CUR_DIF = DiffDiffsCurr, CE_DIC_ORI_DIF = DiffDiffsOrig, CE_DIC_ORI_REM = DiffRemoveOrig,
      CE_DEBUGC = Executing, DFRAME = Fn, CE_QARG = QVar, CE_CUST = Var, CE_LABC = Label, CE_CONT = Cont, CE_LUF = LocFn, CE_LQARG = LocQVar,
      CE_LVAR = LocVar, CE_HOTC = Selected, CONSTN = Num, FNNAME = Prim, FNSYS = QFn, CE_OUTC = Output, CONSTST = String, CE_ERRORC = Cmd, CE_ERRORV = Undef,
      // The session editors' names (AlbeTix.APL64WpfSession).
      EOL = NewLine, SyntaxError = Error, TknError = Error, VarName = Var, SysVar = QVar, Quad = QFn, TknLamp = Comment,
      SynUnResolved = Undef, SynSpaces = White, SynNothing = NoType, Unrecognized = NoType,
    }
}
