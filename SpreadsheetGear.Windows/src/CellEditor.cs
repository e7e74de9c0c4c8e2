/*
 * Base for an editor that works on one attached item at a time. The nested abstract gp pairs its
 * owning CellEditor with a source object, keeps two state values and the text block built from
 * entered text, and reaches sheet, workbook and related objects through that source. The outer
 * class keeps the current gp in cpk: 磶 attaches one and 祏 detaches it, after which the sheet,
 * workbook and source accessors return null. A second value, cpl, starts at 0 and is read by mode
 * tests that compare it with 1, 2 and 3. Most virtual members are do-nothing defaults that return
 * false, null, zero or the shared task from __n6e5d7e7008e69f84254b6691.
 */
using SpreadsheetGear;
using SpreadsheetGear.Commands;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal abstract partial class CellEditor
{
    internal abstract partial class gp
    {
        private CellEditor cqi;

        /// <summary>
        /// Source object. 㛨 sets it to null, cqr() then reports true, and the async cqo(ᡐ, bool)
        /// skips all its work.
        /// </summary>
        private 㛵 cqj;

        /// <summary>
        /// Block last stored by 㝁; stays null until cqo(string) or 㝁 runs.
        /// </summary>
        private 匑 cqk;

        private 䊺 cql;

        private 䍬 cqm;

        /// <summary>
        /// Plain flag read by cqs() and written by cqo(bool); nothing else here uses it.
        /// </summary>
        private bool cqn;

        [SpecialName]
        internal abstract Color 㓒();

        [SpecialName]
        internal abstract Color 㔫();

        [SpecialName]
        internal abstract Color 㖄();

        [SpecialName]
        internal abstract 我 㗝();

        [SpecialName]
        internal abstract bool 㚏();

        /// <summary>
        /// Starts with 1 for the 䊺 state and 0 for the 䍬 state; the block stays null.
        /// </summary>
        internal gp(CellEditor owner, 㛵 source)
        {
            cqi = owner;
            cqj = source;
            cqo((䊺)1);
            cqo((䍬)0);
        }

        [SpecialName]
        internal 䊺 ⴹ()
        {
            return cql;
        }

        [SpecialName]
        internal void cqo(䊺 value)
        {
            cql = value;
        }

        [SpecialName]
        internal 䍬 Ⳡ()
        {
            return cqm;
        }

        [SpecialName]
        internal void cqo(䍬 value)
        {
            cqm = value;
        }

        [SpecialName]
        internal CellEditor ⲇ()
        {
            return cqi;
        }

        [SpecialName]
        internal 劸 Ⱞ()
        {
            return ⲇ().cpn();
        }

        [SpecialName]
        internal 匑 cqp()
        {
            return cqk;
        }

        [SpecialName]
        internal string cqq()
        {
            return ((閅)cqp()).ⲇ();
        }

        [SpecialName]
        internal bool cqr()
        {
            return cqj == null;
        }

        [SpecialName]
        internal bool cqs()
        {
            return cqn;
        }

        [SpecialName]
        internal void cqo(bool value)
        {
            cqn = value;
        }

        [SpecialName]
        internal bool cqt()
        {
            // True when the owner's 硄() flags include 饐. cqo(string) passes this value on when it
            // fills the block.
            return (cqi.硄() & 䌓.饐) != 0;
        }

        [SpecialName]
        internal ISheet cqu()
        {
            return cra().__nbc0b6466571a030ee443aeda();
        }

        [SpecialName]
        internal 澓 cqv()
        {
            return cqz().娒();
        }

        [SpecialName]
        internal bool cqw()
        {
            // True when flag 禨 is set; only then may cqo(string) ask 㘶 for several runs.
            return (cqi.硄() & 䌓.禨) != 0;
        }

        [SpecialName]
        internal 爂 cqx()
        {
            return cqz().寏();
        }

        [SpecialName]
        internal IWorkbook cqy()
        {
            return cra().__nc7445d8d9791d5c6b618d16d();
        }

        [SpecialName]
        internal 廣 cqz()
        {
            return (廣)(object)cra().__nc2d5df78c1455fd4954029ed();
        }

        [SpecialName]
        internal 㛵 cra()
        {
            return cqj;
        }

        /// <summary>
        /// Returns at once when the source is cleared, or when the source's
        /// __nbcf23ff3fc4f10c0ccc7715e() check is true. Otherwise it awaits the task built from
        /// code 21 on cqz(). Only when refresh is true does it then await the task from the
        /// source's __nd3d5aef8d9089b9a45e08a37 call and call fsh() on cqv().
        /// </summary>
        internal async Task cqo(ᡐ context, bool refresh)
        {
            if (!cqr())
            {
                if (cra().__nbcf23ff3fc4f10c0ccc7715e())
                {
                    return;
                }
                await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, ((コ)cqz()).㠀(context, (㔸)21));
                if (!refresh)
                {
                    return;
                }
                await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, cra().__nd3d5aef8d9089b9a45e08a37(context, false));
                cqv().fsh();
            }
        }

        /// <summary>
        /// After this only cqr() and cra() stay usable, because cqu(), cqy() and cqz() call through
        /// the now-null source.
        /// </summary>
        internal virtual void 㛨()
        {
            cqj = null;
        }

        /// <summary>
        /// Runs come from 㘶 only when 禨 is set and the text has at least two characters. In every
        /// other case, and also when 㘶 leaves runs null, one run starting at offset 0 with 㗝() is
        /// used. For example, "ab" with 禨 set may get several runs, while "a" or null always gets
        /// one. The block is filled, given -1 through cyy and handed to 㝁.
        /// </summary>
        internal virtual void cqo(string text)
        {
            硑 parser = new 硑(text);
            硑.__nd3d5aef8d9089b9a45e08a37[] runs = null;
            if (cqw() && text != null)
            {
                int length = text.Length;
                if (length > 1)
                {
                    this.㘶(out runs);
                }
            }
            if (runs == null)
            {
                runs = new 硑.__nd3d5aef8d9089b9a45e08a37[1]
                {
                    new 硑.__nd3d5aef8d9089b9a45e08a37(0, this.㗝())
                };
            }
            匑 block = new 匑();
            ((阷)block).萣();
            ((閅)block).__nd3d5aef8d9089b9a45e08a37(ref parser, runs, cqt());
            block.cyy(-1);
            this.㝁(block);
        }

        /// <summary>
        /// Stores the block before calling cyy with the owner, so cqp() already returns it during
        /// that call.
        /// </summary>
        internal virtual void 㝁(匑 block)
        {
            cqk = block;
            cqk.cyy(cqi);
        }

        [SpecialName]
        internal bool crb()
        {
            return ((㙃)cqx()).__nf948e5fa7573f70eb0bf311f();
        }

        internal void crc()
        {
            ((㙃)cqx()).__nbc987b8a2ef6c371173c3c4c();
        }

        internal void cqo()
        {
            ((㙃)cqx()).__nd4fe012e34da90638e4e5613();
        }

        /// <summary>
        /// Same first step as the async cqo(ᡐ, bool), but with no cqr() or source check and no
        /// refresh part.
        /// </summary>
        internal Task cqo(ᡐ context)
        {
            return __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, ((コ)cqz()).㠀(context, (㔸)21));
        }
    }

    /// <summary>
    /// Attached item; null when nothing is attached, which ⲇ() reports.
    /// </summary>
    private gp cpk;

    /// <summary>
    /// Mode value read by cpu, cpv, cpw, cpx and cpy; the constructor sets it to 0, so all of them
    /// start false.
    /// </summary>
    protected 䊺 cpl;

    [SpecialName]
    internal abstract 䐞 ヿ();

    [SpecialName]
    internal abstract 䌓 硄();

    internal abstract Task<bool> __n1775baf5ce3259d10e664464(ᡐ context, gp item);

    internal abstract Task<bool> __n447c8415bda303d1f2581b75(ᡐ context, 䉡 args);

    internal abstract void 碝(bool value);

    internal abstract Task<䏅> __n678544b44735ee619f1aa606(ᡐ context, 䓐 request, 䉡 args);

    internal abstract void 稁(object sender, 匑 block);

    internal CellEditor(劸 owner)
    {
        cpj = owner;
        cpl = (䊺)0;
    }

    [SpecialName]
    internal 廣 ㅥ()
    {
        return cpn().ず();
    }

    [SpecialName]
    internal CommandManager ㄌ()
    {
        return cqc().㙃();
    }

    [SpecialName]
    internal bool コ()
    {
        return 矫().䋇();
    }

    [SpecialName]
    internal IFont ず()
    {
        return 矫().䌠();
    }

    [SpecialName]
    internal gp cpm()
    {
        return cpk;
    }

    [SpecialName]
    internal 劸 cpn()
    {
        return cpj;
    }

    [SpecialName]
    internal string cpo()
    {
        return cpm().cqq();
    }

    [SpecialName]
    internal string cpp()
    {
        return ((閅)cpm().cqp()).㥤();
    }

    [SpecialName]
    internal 䑷 cpq()
    {
        return cpn().cvw();
    }

    [SpecialName]
    internal void cpr(䑷 value)
    {
        cpn().cvx(value);
    }

    [SpecialName]
    internal ISheet cps()
    {
        // This accessor and the next three return null when no item is attached instead of calling
        // through a null cpk.
        if (!ⲇ())
        {
            return null;
        }
        return cpm().cqu();
    }

    [SpecialName]
    internal IWorkbook cpt()
    {
        if (!ⲇ())
        {
            return null;
        }
        return cpm().cqy();
    }

    [SpecialName]
    internal 廣 ⶒ()
    {
        if (!ⲇ())
        {
            return null;
        }
        return cpm().cqz();
    }

    [SpecialName]
    internal 㛵 ⴹ()
    {
        if (!ⲇ())
        {
            return null;
        }
        return cpm().cra();
    }

    [SpecialName]
    internal 孩 Ⳡ()
    {
        return cqc().fzn();
    }

    [SpecialName]
    internal bool ⲇ()
    {
        return cpm() != null;
    }

    [SpecialName]
    internal bool Ⱞ()
    {
        return cqc().ⴹ();
    }

    [SpecialName]
    internal bool cpu()
    {
        return cpl != 0;
    }

    [SpecialName]
    internal bool cpv()
    {
        return cpl == (䊺)1;
    }

    [SpecialName]
    internal bool cpw()
    {
        return cpl == (䊺)2;
    }

    /// <summary>
    /// True for mode 1 or 2; mode 3 counts only for cpy().
    /// </summary>
    [SpecialName]
    internal bool cpx()
    {
        if (!cpv())
        {
            return cpw();
        }
        return true;
    }

    [SpecialName]
    internal bool cpy()
    {
        return cpl == (䊺)3;
    }

    [SpecialName]
    internal bool cpz()
    {
        return cpn().cwd();
    }

    [SpecialName]
    internal bool cqa()
    {
        // Identity test: true only when ⶒ()'s 㻴() is the very same object as the attached item's
        // source.
        return object.ReferenceEquals(((コ)ⶒ()).㻴(), ⴹ());
    }

    [SpecialName]
    internal 爏 cqb()
    {
        return cpn().cwg();
    }

    [SpecialName]
    internal virtual bool ㅘ()
    {
        return false;
    }

    [SpecialName]
    internal 爂 cqc()
    {
        return cpn().cwi();
    }

    /// <summary>
    /// Skips the call when 矫() returns null.
    /// </summary>
    internal void cqd()
    {
        if (矫() != null)
        {
            矫().㤋();
        }
    }

    internal virtual Task<bool> ㆱ(ᡐ context)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(false);
    }

    internal void cqe()
    {
        矫().䐫();
    }

    internal void cqf()
    {
        矫().䒄();
    }

    internal void cqg()
    {
        矫().䓝();
    }

    internal virtual void 磶(gp item)
    {
        cpk = item;
    }

    /// <summary>
    /// Needs an attached item, because cpm() is used without a check. When cpn().cwb() is true, ⶒ()
    /// gets 㤋 first. This has to happen before 㛨 clears the source, since ⶒ() reaches cqz() through
    /// that source. Clearing cpk at the end makes ⲇ() false.
    /// </summary>
    internal virtual void 祏()
    {
        if (cpn().cwb())
        {
            ((__nb41abe4c845720c436dd2e2b)ⶒ()).㤋();
        }
        cpm().㛨();
        cpk = null;
    }

    internal virtual void 禨()
    {
    }

    internal virtual Task __n562eb331de4e029d419baa1d(ᡐ context)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }

    internal virtual Task<匑> 땴(ᡐ context, 鄀 kind)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37<匑>(null);
    }

    internal virtual 鄀 뗍(SheetGrid source, 皔 value)
    {
        return 鄀.__n3acd49dc108b274cd968b1cf;
    }

    internal virtual 瘻 똦(SheetGrid source, int first, int second)
    {
        return default(瘻);
    }

    /// <summary>
    /// Default sets all four outputs to 0 and ignores the inputs.
    /// </summary>
    internal virtual void 뙿(毀 target, bool flag, int first, int second, out int firstResult, out int secondResult, out int thirdResult, out int fourthResult)
    {
        firstResult = (secondResult = (thirdResult = (fourthResult = 0)));
    }

    internal void cqh()
    {
        cpn().cwk();
    }

    internal void cpr()
    {
        cpn().cwc();
    }

    /// <summary>
    /// Compares only when Ⱞ() is true, otherwise returns false. The test is object ==, which is
    /// reference equality, so an equal but separate object gives false.
    /// </summary>
    internal bool cpr(object candidate)
    {
        if (Ⱞ())
        {
            return candidate == Ⳡ().__nbc987b8a2ef6c371173c3c4c();
        }
        return false;
    }

    internal virtual Task __n9236b45b91facd3b8d045bd3(ᡐ context, object sender, 㭭 args)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }

    internal virtual Task __n3dac7213e3077230f2d8a2c2(ᡐ context, object sender, 㯆 args)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }

    internal virtual void 㐠(object sender, 㭭 args)
    {
    }

    internal virtual Task 㑹(ᡐ context, object sender, 㰟 args)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }

    internal virtual Task 穚(ᡐ context)
    {
        return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    }
}
