using System;
using System.Runtime.Serialization;

namespace BrideTo.Core
{
    [BrideTo.Data.SerAttribute(14, @"C:\Users\builder\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\State\Randomizer.cs")]

    // A linear congruential pseudo-random number generator, serializeable, cloneable
    [Serializable]
    public class AplStdRand : IRandomNumberGenerator, ISerializable
    {
        // Private constructor for serialization
        protected AplStdRand(SerializationInfo info, StreamingContext context)
        {
            _seed = info.GetInt32("_seed");
        }

        // Serialization interface
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_seed", _seed);
        }

        // Private constructor for alternate serialization
        internal AplStdRand(BrideTo.Data.Ser ser)
        {
            _seed = ser.GetInt32("_seed");
        }

        // Serialization interface for alternate serialization
        internal void GetObjectData(BrideTo.Data.Ser ser)
        {
            ser.AddValue("_seed", _seed);
        }

        // Default constructor with a seed of 16807 for 'weak' variation in initial usage
        public AplStdRand()
        {
            // RAND_14 Low quality, but fast (probably good enough)
            _seed = RAND_14;
        }

        // Create a clone of this engine
        public object Clone()
        {
            return new AplStdRand
            {
                _seed = _seed
            };
        }

        /// <summary>
        /// One step of the multiplicative generator seed = seed * 16807 mod (2^31 - 1), done in
        /// 32-bit arithmetic by splitting the seed into 16-bit halves. For example, seed 1 gives
        /// 16807, and seed 16807 gives 282475249.
        /// </summary>
        public uint Next()
        {
            // roll the random number
            byte low1 = (byte)((_seed & 0xff));
            byte low2 = (byte)(((_seed & 0xff00) >> 8));
            byte high1 = (byte)(((_seed & 0xff0000) >> 16));
            byte high2 = (byte)(((_seed & ((uint)0xff << 24)) >> 24));
            ushort low = (ushort)(low1 | (low2 << 8));
            ushort high = (ushort)(high1 | (high2 << 8));

            // The low half times 16807 fits in 32 bits (65535 * 16807 < 2^32). Its low 16 bits
            // stay in place and the rest carries into the high product.
            uint temp = ((uint)low * RAND_14);
            low1 = (byte)((temp & 0xff));
            low2 = (byte)(((temp & 0xff00) >> 8));
            low = (ushort)(low1 | (low2 << 8));
            temp = temp >> 16;
            // The high half's product plus the carry is below 2^31 + 2^16, so it cannot overflow a
            // uint.
            temp += ((uint)high * RAND_14);
            // Only 15 bits are kept here, so that low | high << 16 covers bits 0..30. Bits at 2^31
            // and above are added back as units, because 2^31 is congruent to 1 modulo 2^31 - 1.
            low1 = (byte)((temp & 0x7fff) & 0xff);
            low2 = (byte)(((temp & 0x7fff) & 0xff00) >> 8);
            high = (ushort)(low1 | (low2 << 8));
            temp = temp >> 15;
            temp += (uint)low + (((uint)high) << 16);
            // After the fold the sum is below twice the modulus, so one subtraction is enough to
            // bring it into range.
            if (temp >= AplStdRand.MODULUS)
            {
                // guaranteed to be less than 2B
                temp -= AplStdRand.MODULUS;
            }
            // The result stays below 2^31, so the cast to int keeps the value unchanged.
            _seed = (int)temp;

            return temp;
        }

        public void Seed(uint seed)
        {
            // set the random seed to the value provided.
            SetSafeSeed(seed);
        }
        public void Seed<T>(seed_seq<T> seedSeq)
        {
            // set the random seed from a sequence of bytes
            // the sequence consists of one number, arbitrary bytes

            uint[] seed = new uint[1];
            // Only the first generated word is used. It then goes through the same range reduction
            // as a numeric seed.
            seedSeq!.generate(seed);
            SetSafeSeed(seed[0]);
        }

        // Maximum value of random numbers returned by Next()
        public uint Max { get => MAX_VALUE; }

        // Minimum value of random numbers returned by Next()
        public uint Min { get => 0u; }

        // State array, the random number generators minimum representation  
        public byte[] State
        {
            // The state is the 4-byte seed in the platform byte order. The setter reads only the
            // first 4 bytes it is given.
            get
            {
                // return the object state
                return BitConverter.GetBytes(_seed);
            }
            set
            {
                // set the object state
                _seed = BitConverter.ToInt32(value);
            }
        }

        /// <summary>
        /// The seed is brought into 1..MODULUS-1. Zero is mapped to 1 because a multiplicative
        /// generator stays at 0 for ever once it gets there.
        /// </summary>
        private void SetSafeSeed(uint seed)
        {
            while (seed >= AplStdRand.MODULUS)
            {
                // reduce to fit
                seed = seed - AplStdRand.MODULUS;
            }
            if (seed == 0)
            {
                // avoid fixed point
                seed = 1u;
            }
            _seed = (int)seed;
        }

        private int _seed;
        /// <summary>
        /// The multiplier must stay at or below 16 bits, because Next splits the seed into 16-bit
        /// halves and relies on each partial product fitting in 32 bits.
        /// </summary>
        private readonly ushort RAND_14 = 16807;

        // modulus of linear congruential algorithms
        private const uint MODULUS = 2147483647u;

        // largest value returned by Next()
        private const uint MAX_VALUE = 2147483646u;
    }

    [BrideTo.Data.SerAttribute(176, @"C:\Users\builder\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\State\Randomizer.cs")]

    // Linear congruential pseudo-random number generator, serializeable, cloneable
    [Serializable]
    public class MinStdRand : IRandomNumberGenerator, ISerializable
    {
        // Private constructor for serialization
        protected MinStdRand(SerializationInfo info, StreamingContext context) : this()
        {
            _seed = info.GetInt32("_seed");
        }

        // Serialization interface
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_seed", _seed);
        }

        // Private constructor for alternate serialization
        internal MinStdRand(BrideTo.Data.Ser ser) : this()
        {
            _seed = ser.GetInt32("_seed");
        }

        // Serialization interface for alternate serialization
        internal void GetObjectData(BrideTo.Data.Ser ser)
        {
            ser.AddValue("_seed", _seed);
        }

        // Default constructor with classic values
        public MinStdRand()
        {
            _Ax = 48271;
            _Cx = 0u;
            _Mx = 2147483647;
            _seed = 48271;
        }

        // Constructor with parameters defining the linear congruential algorithm
        // _Ax is the 'factor'
        // _Cx is the 'increment'
        // _Mx is the 'Mod' 'divisor' from which the remainder is derived
        // _X0 is the initial seed
        public MinStdRand(uint _Ax, uint _Cx, uint _Mx, uint _X0)
        {
            this._Ax = _Ax;
            this._Cx = _Cx;
            this._Mx = _Mx;
            _seed = (int)_X0;
        }

        // Create a clone of this engine
        public object Clone()
        {
            return new MinStdRand
            {
                _seed = _seed
            };
        }

        // roll a random number
        // _seed is replaced by the next random number following algorithm:
        //     _seed = ((_Ax * _seed) + _Cx) % _Mx;
        public uint Next()
        {
            // C is typically 0, C not zero means algorithm now called mixed
            //     linear congruential as opposed to strictly multiplicative
            uint mod = _Mx;
            // uint times int is computed as long in C#, so _Ax * _seed cannot overflow for a
            // 31-bit modulus. For example, 48271 * 2147483646 is about 1.04e14. When _Mx is 0
            // there is no reduction, and the int cast below keeps only the low 32 bits.
            long wx = ((_Mx == 0) ? (_Ax * _seed + _Cx) : (((uint)_Ax * _seed + _Cx) % (uint)mod));
            _seed = (int)wx;
            // A negative value can come only from the cast above. Adding _Mx brings it back into
            // 0.._Mx-1.
            if (_seed < 0)
                _seed += (int)_Mx;

            return (uint)_seed;
        }
        public uint Max
        {
            get
            {
                // With _Mx of 2147483647 this is 2147483646. RollInt and RollDouble scale by Max +
                // 1.
                return _Mx - 1;
            }
        }
        public uint Min
        {
            get
            {
                return 0;
            }
        }

        //------------------------------------------------------------
        // Classes must have a 'State' property which is a byte[]
        // that returns its current state.

        public byte[] State
        {
            get
            {
                // return the object state
                return BitConverter.GetBytes(_seed);
            }
            set
            {
                // set the object state
                _seed = BitConverter.ToInt32(value);
            }
        }
        //------------------------------------------------------------

        private void SetSafeSeed(uint seed)
        {
            // Same rule as Reset: the seed lies in 1.._Mx-1, and 0 becomes 1 so the multiplicative
            // step cannot get stuck at zero.
            while (seed >= _Mx)
            {
                // reduce to fit
                seed = seed - _Mx;
            }
            if (seed == 0)
            {
                // avoid fixed point
                seed = 1u;
            }
            _seed = (int)seed;
        }
        //------------------------------------------------------------
        // There are two methods to seed this engine:
        // Seed(uint seed)
        // Seed<T>(seed_seq<T> seedSeq)
        public void Seed(uint seed)
        {
            // set the random seed to the value provided.
            SetSafeSeed(seed);
        }
        public void Seed<T>(seed_seq<T> seedSeq)
        {
            // set the random seed from a sequence of bytes
            // the sequence consists of one number (if Mx < 2), arbitrary bytes, or numbers 0 <= x < Mod

            uint[] seed = new uint[_Nw + 3];    // seedVal at seed[3] and is the output
            int shiftSz = 4;                    // fake the shift size
            seedSeq!.generate(seed);            // generates apparent numbers of seed for future randomizer

            // With _Nw of 1 the loop body never runs (0 < 0 is false). The array then has 4 words
            // and only seed[3] is used.
            int i = _Nw;
            while (0 < (i = (i - 1)))
                seed[i + 2] |= seed[i + 3] << shiftSz;
            Reset(seed[3]);
        }
        public void Reset(uint _X0)
        {
            // recompute current random seed to a new value

            _seed = (_Mx != 0
                ? (int)(_X0 % _Mx)
                : (int)_X0);
            // A zero seed is a fixed point only when there is no increment, so 0 is replaced by 1
            // only when _Cx is 0.
            if (_seed == 0 && _Cx == 0)
                _seed = 1;
        }

        //------------------------------------------------------------
        // private fields and methods
        readonly private uint _Ax;
        readonly private uint _Cx;
        readonly private uint _Mx;

        private int _seed;

        // the number of seedInt
        private static int _Nw = 1;
    }

    /// <summary>
    /// Follows the seed_seq::generate algorithm of the C++ standard library. It spreads the input
    /// words over an output array of any length, and equal inputs always give equal outputs.
    /// </summary>
    public class seed_seq<T>
    {
        private uint[] _Myvec;

        public seed_seq(T[] listInit)
        { // construct from initializer list
            _Construct(listInit);
        }

        public void generate(uint[] listVal)
        { // fill a list
            _Generate(listVal);
        }

        // PRIVATE METHODS
        private UInt32 _Xor27(UInt32 _Val)
        {	// xor with right shifted 27
            return (_Val ^ (_Val >> 27));
        }

        private void _Construct(T[] listInit)
        {	// initialize _Myvec from an initializer list or a byte array
            if (listInit != null)
            {
                // A byte array is widened one byte per word. For example, bytes {1, 2} become
                // words {1, 2} and are not packed into a single word.
                if ((object)listInit is byte[])
                {
                    int size = listInit.Length;
                    byte[] bListInit = (object)listInit as byte[];
                    _Myvec = new uint[size];

                    for (int index = 0; index < size; index++)
                    {
                        _Myvec[index] = bListInit![index];
                    }
                }
                else
                {
                    // Any element type other than byte or uint gives null here. In that case
                    // _Generate fails when it reads _Myvec.Length.
                    _Myvec = (object)listInit as UInt32[];
                }
            }
            else
            {
                // A null list is rejected with a length error. An empty array is accepted and
                // gives nInList 0.
                throw new BrideTo.Data.LengthError("");
            }
        }

        private void _Generate(UInt32[] listVal)
        {	// fill listVal[first, last) from initializer list
            int size = listVal.Length;
            // An empty output array is left as it is.
            bool island_errver = 0 < size;
            if (island_errver)
            {	// seed the array
                int nInList = _Myvec.Length;
                int s = listVal.Length;

                // arbitrary, nice prime numbers
                int t = (s >= 623 ? 11 : s >= 68 ? 7 : s >= 39 ? 5 : s >= 7 ? 3 : (s - 1) / 2);
                int p = (s - t) / 2;
                int q = p + t;
                int m = Math.Max(s, nInList + 1);
                int k;
                const UInt32 hi_bit = 0xFFFFFFFF;
                for (k = 0; k < s; ++k)
                {	// clear all elements
                    // Every output word starts from the constant 0x8B8B8B8B before mixing, as the
                    // standard algorithm requires.
                    listVal[k] = 0x8B8B8B8B;
                }
                for (k = 0; k < m; ++k)
                {	// set all elements
                    UInt32 r1 = 1664525U * _Xor27((UInt32)(listVal[k % s] ^ listVal[(k + p) % s] ^ listVal[(int)((uint)(k - 1) % s)]));
                    UInt64 rr1 = (UInt64)r1;

                    // Step 0 mixes in the input length, steps 1..nInList mix in the input words in
                    // order, and later steps mix in only k % s.
                    long rr2 = ((long)k == 0 ? nInList : ((long)k <= nInList ? ((long)k % s + _Myvec[(uint)((long)(k - 1) % nInList)]) : ((long)k % s)));
                    UInt32 r2 = (UInt32)((rr1 + (UInt64)rr2) & hi_bit);

                    listVal[(k + p) % s] = listVal[(k + p) % s] + r1 & hi_bit;
                    listVal[(k + q) % s] = listVal[(k + q) % s] + r2 & hi_bit;
                    listVal[k % s] = r2;
                }
                // The second pass runs s more steps with a different multiplier and xor in place
                // of add. No input words are consumed here.
                for (; k < m + s; ++k)
                {	// set remaining elements
                    UInt32 r1 = 1566083941U * _Xor27((uint)(listVal[(k % s)] + listVal[(k + p) % s] + listVal[(uint)((k - 1) % s)]));
                    UInt32 r2 = (uint)((long)r1 - (k % s) & hi_bit);
                    listVal[(k + p) % s] = (listVal[(k + p) % s] ^ r1) & hi_bit;
                    listVal[(k + q) % s] = (listVal[(k + q) % s] ^ r2) & hi_bit;
                    listVal[k % s] = r2;
                }
            }
        }

    } // End of seed_seq class

    // CLASS MersenneTwister
    public class MersenneTwister
    {
        readonly private int word_size;
        readonly private int state_size;
        readonly private int shift_size;
        readonly private int mask_bits;
        readonly private uint parameter_a;
        readonly private int output_u;
        readonly private int output_s;
        readonly private UInt32 output_b;
        readonly private int output_t;
        readonly private UInt32 output_c;
        readonly private int output_l;

        protected readonly UInt32 _WMSK; // word mask
        protected readonly UInt32 _HMSK; // high mask
        protected readonly UInt32 _LMSK; // low mask

        protected UInt32 _Dxval; // tempering value
        protected UInt32 _Idx; // state index
        protected UInt32[] _Ax; // the state array


        // Default constructor with standard MT19937 parameters
        public MersenneTwister()
        {
            word_size = 32;
            state_size = 624;
            shift_size = 397;
            mask_bits = 31;
            parameter_a = 0x9908B0DFu;
            output_u = 11;
            output_s = 7;
            output_b = 0x9D2C5680;
            output_t = 15;
            output_c = 0xEFC60000;
            output_l = 18;
            // The shift is split into two steps because C# masks a 32-bit shift count to 5 bits.
            // With w = 32, a single shift by 32 would leave ~0 unchanged, whereas this gives a
            // mask of 0xFFFFFFFF.
            _WMSK = ~((~0U) << (word_size - 1) << 1); // i.e. 0xFFFFFFFFu for 32-bit words

            // initialise masks for seeding
            _HMSK = _WMSK << mask_bits & _WMSK;
            _LMSK = ~_HMSK & _WMSK;

            // state array
            _Ax = new UInt32[2 * state_size];

            // tempering value
            _Dxval = ~0U;

            // Seed with MT19937 default value
            Seed(UInt32.Parse("5489"), UInt32.Parse("1812433253"));
        }

        // Constructor with populated parameters
        public MersenneTwister(int _Wx, // word size
                int _Nx,    // degree of recurrence
                int _Mx,    // lag
                int _Rx,    // bits of state word used in recurrence
                UInt32 _Px, // the parameter_a
                int _Ux, // four fields are the prefix tempering parameters
                int _Sx,
                UInt32 _Bx,
                int _Tx,
                UInt32 _Cx,
                int _Lx,
                UInt32 _Dx,    // tempering bit mask
                UInt32 _Fx,    // Initializer
                UInt32 _Ds)    // default seed
        {
            word_size = _Wx;
            state_size = _Nx;
            shift_size = _Mx;
            mask_bits = _Rx;
            parameter_a = _Px;
            output_u = _Ux;
            output_s = _Sx;
            output_b = _Bx;
            output_t = _Tx;
            output_c = _Cx;
            output_l = _Lx;
            _WMSK = ~((~0U) << (_Wx - 1) << 1); // i.e. 0xFFFFFFFFu for 32-bit words

            // initialise masks for seeding
            _HMSK = _WMSK << _Rx & _WMSK;
            _LMSK = ~_HMSK & _WMSK;

            // state array
            _Ax = new UInt32[2 * _Nx];

            // tempering value
            _Dxval = _Dx;

            // seed the engine
            Seed(_Ds, _Fx);
        }

        // RANDOMIZER UTILITIES
        //--------------------------------------------
        public void Seed(UInt32 _X0, UInt32 _Fx)
        {
            // recompute random seed

            UInt32 _Pxn, _Pxp;
            _Ax[0] = _Pxn = _X0 & _WMSK;
            _Pxp = _Pxn;

            for (uint j = 1; j < state_size; _Pxp = _Pxn, ++j)
                _Ax[(int)j] = _Pxn = j + _Fx * (_Pxp ^ (_Pxp >> (word_size - 2))) & _WMSK;

            // Setting the index to state_size makes the first Next refill the upper half from the
            // freshly seeded lower half.
            _Idx = (UInt32)state_size;
        }
        public UInt32 Next()
        {
            // Index state_size means the lower half is used up. Index 2 * state_size means the
            // upper half is used up.
            if (_Idx == state_size)
                _Refill_upper();
            else if (2 * state_size <= _Idx)
                _Refill_lower();

            UInt32 _Px = _Ax[(uint)_Idx++] & _WMSK; // next state value

            // tempering
            _Px ^= _Px >> output_u & _Dxval;
            _Px ^= _Px << output_s & output_b;
            _Px ^= _Px << output_t & output_c;
            _Px ^= (_Px & _WMSK) >> output_l;

            return _Px;
        }

        //--------------------------------------------
        private void _Refill_upper()
        {
            // recompute state_size words, upper half
            for (int si = state_size; si < 2 * state_size; ++si)
            {
                UInt32 val = _Ax[si - state_size] & _HMSK | _Ax[si - state_size + 1] & _LMSK;
                _Ax[si] = val >> 1 ^ ((val & 1) == 1 ? parameter_a : 0) ^ _Ax[si - state_size + shift_size];
            }
        }

        private void _Refill_lower()
        {
            // recompute state_size words, lower half
            int si = 0;

            // The first n - m words take their lag term from the upper half, which is still the
            // older state.
            for (; si < state_size - shift_size; ++si)
            {
                UInt32 val = _Ax[si + state_size] & _HMSK | _Ax[si + state_size + 1] & _LMSK;

                _Ax[si] = val >> 1 ^ ((val & 1) == 1 ? parameter_a : 0) ^ _Ax[si + state_size + shift_size];
            }

            // From here the lag term si + m - n falls in the lower half, which this call has
            // already rewritten.
            for (; si < state_size - 1; ++si)
            {
                UInt32 val = _Ax[si + state_size] & _HMSK | _Ax[si + state_size + 1] & _LMSK;

                _Ax[si] = val >> 1 ^ ((val & 1) == 1 ? parameter_a : 0) ^ _Ax[si - state_size + shift_size];
            }

            // The last word wraps around to the new _Ax[0] for its low bits.
            UInt32 val1 = _Ax[si + state_size] & _HMSK | _Ax[0] & _LMSK;

            _Ax[si] = val1 >> 1 ^ ((val1 & 1) == 1 ? parameter_a : 0) ^ _Ax[shift_size - 1];
            // Reading then restarts from the lower half.
            _Idx = 0;
        }
    } // end of MersenneTwister class

    // CLASS MersenneTwisterEngine
    [BrideTo.Data.SerAttribute(551, @"C:\Users\builder\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\State\Randomizer.cs")]
    [Serializable]
    public class MersenneTwisterEngine : MersenneTwister, IRandomNumberGenerator, ISerializable
    {
        readonly private int word_size;
        readonly private int state_size;
        readonly private int shift_size;
        readonly private int mask_bits;
        readonly private uint xor_mask;

        // Tempering values
        readonly private int tempering_u;
        readonly private UInt32 tempering_d;
        readonly private int tempering_s;
        readonly private UInt32 tempering_b;
        readonly private int tempering_t;
        readonly private UInt32 tempering_c;
        readonly private int tempering_l;
        readonly private uint initialization_multiplier;

        readonly private int _Kx;

        // Private constructor for serialization
        protected MersenneTwisterEngine(SerializationInfo info, StreamingContext context) : this()
        {
            _Ax = (uint[])info.GetValue("_Ax", typeof(UInt32[]));
            _Idx = info.GetUInt32("_Idx");
            _Dxval = info.GetUInt32("_Dxval");
        }

        // Serialization interface
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_Ax", _Ax);
            info.AddValue("_Idx", _Idx);
            info.AddValue("_Dxval", _Dxval);
        }

        // Private constructor for alternate serialization
        internal MersenneTwisterEngine(BrideTo.Data.Ser ser) : this()
        {
            _Ax = (uint[])ser.GetValue("_Ax", typeof(UInt32[]));
            _Idx = ser.GetUInt32("_Idx");
            _Dxval = ser.GetUInt32("_Dxval");
        }

        // Serialization interface for alternate serialization
        internal void GetObjectData(BrideTo.Data.Ser ser)
        {
            ser.AddValue("_Ax", _Ax);
            ser.AddValue("_Idx", _Idx);
            ser.AddValue("_Dxval", _Dxval);
        }

        // Mersenne27                                Description of underlying pseudorandom number generator
        // 32                                        output word size in bits (w)
        // 624                                       degree of recurrence (n)
        // 397                                       lag(m)
        // 31                                        number of bits of state word used in recurrence(r)
        // 2567483615 (HEX = 9908B0DFu)              constant used in recurrence(a) (i.e. the Mersenne Twister parameter)
        // 11                                        u Four additional parameters describing the tempering transformation
        // MAX (~0)                                  d (2^w-1)
        // 7                                         s
        // (UINT_MAX << 7) & 0x9D2C5680              along with an (optional) pair of masks(not shown below) used in the temperring transformation
        // 15                                        t
        // (UINT_MAX << 15) & 0xEFC60000             along with a(optional) pair of masks (not shown below) used in the tempering transformation
        // 18                                        l
        // 1812433253                                f Initializer

        // Default constructor setting original Mersenne Twister parameters
        public MersenneTwisterEngine()
        {
            word_size = 32;
            state_size = 624;
            shift_size = 397;
            mask_bits = 31;
            xor_mask = 0x9908B0DFu;

            tempering_u = 11;
            tempering_d = 0xFFFFFFFF;

            tempering_s = 7;
            tempering_b = 0x9D2C5680;

            tempering_t = 15;
            tempering_c = 0xEFC60000;

            tempering_l = 18;
            initialization_multiplier = 0x6c078965;

            // This is the number of 32-bit words per state word. For w = 32 it is 1, so each state
            // word takes one generated word.
            _Kx = (word_size + 31) / 32;
        }

        // Constructor with custom parameters
        public MersenneTwisterEngine(int _Wx, // word size
            int _Nx,    // degree of recurrence
            int _Mx,    // lag
            int _Rx,    // bits of state word used in recurrence
            uint _Px, // the parameter_a
            int _Ux, // four fields are the prefix tempering parameters
            UInt32 _Dx,    // tempering bit mask
            int _Sx,
            UInt32 _Bx,
            int _Tx,
            UInt32 _Cx,
            int _Lx,
            uint _Fx,    // Initializer
            uint _Ds)
            :
            base(_Wx, _Nx, _Mx, _Rx, _Px, _Ux, _Sx, _Bx, _Tx, _Cx, _Lx, _Dx, _Fx, _Ds)
        {
            word_size = _Wx;
            state_size = _Nx;
            shift_size = _Mx;
            mask_bits = _Rx;
            xor_mask = _Px;

            tempering_u = _Ux;
            tempering_d = _Dx;

            tempering_s = _Sx;
            tempering_b = _Bx;

            tempering_t = _Tx;
            tempering_c = _Cx;

            tempering_l = _Lx;
            initialization_multiplier = _Fx;

            _Kx = (word_size + 31) / 32;
        }

        // Create a clone of this engine
        public object Clone()
        {
            MersenneTwisterEngine engine = new()
            {
                _Dxval = _Dxval,
                _Idx = _Idx
            };
            int wordSz = sizeof(uint);
            int st_size = _Ax.Length * wordSz;
            Buffer.BlockCopy(_Ax, 0, engine._Ax, 0, st_size);
            return engine;
        }

        //--------------------------------------------
        // There are two methods to seed this engine:
        // Seed(uint _X0)
        // Seed<T>(seed_seq<T> _Seq)
        public void Seed(uint _X0)
        {
            // recompute random seed

            base.Seed(_X0, initialization_multiplier);
        }
        //--------------------------------------------
        public void Seed<T>(seed_seq<T> _Seq)
        {
            // recompute random seed, from a sequence

            uint[] _Ws = new uint[_Kx * state_size];

            _Seq.generate(_Ws);

            uint nonZero = 0u;
            for (int wstep = 0, j = 0; j < state_size; ++j, wstep += _Kx)
            {
                // accumulate next _Wx at a time
                _Ax[j] = _Ws[wstep];

                for (int k = 0; ++k < _Kx; )
                    _Ax[j] |= _Ws[wstep + k] << (32 * k);

                _Ax[j] &= _WMSK;

                // Only the bits of word 0 above mask_bits count toward the all-zero check, because
                // the recurrence never reads the low r bits of the first word.
                if (j == 0)
                    nonZero = _Ax[j] >> mask_bits;
                else
                    nonZero |= _Ax[j];
            }

            // avoid an all-zero state
            if (nonZero == 0u)
                _Ax[0] = _WMSK;

            // parameters already validated, set _Idx to proper end
            _Idx = (UInt32)state_size;
        }

        public uint Max { get => _WMSK; }

        public uint Min { get => 0; }

        public byte[] State
        {
            get
            {
                // return the object state
                byte[] bytes = new byte[(_Ax.Length + 2) * 4];
                Array.Copy(BitConverter.GetBytes(_Idx), 0, bytes, 0, 4);
                Array.Copy(ArrayConverter.GetByteArrayFromIntArray(_Ax), 0, bytes, 4, _Ax.Length * 4);
                Array.Copy(BitConverter.GetBytes(_Dxval), 0, bytes, bytes.Length - 4, 4);
                return bytes;
            }
            set
            {
                // set the object state
                uint[] temp = ArrayConverter.GetIntArrayFromByteArray(value);
                _Idx = temp[0];
                // Exactly _Ax.Length words are copied, so the incoming bytes must have the same
                // layout and size as the getter produces.
                Array.Copy(temp, 1, _Ax, 0, _Ax.Length);
                _Dxval = temp[temp.Length - 1];
            }
        }
    } // end of MersenneTwisterEngine class

    // Subtract and Carry pseudo-random number generators
    public class SwcTraits
    {
        static public int _Cy;  // carry parameter
        static public UInt32 _Mod;  // modulus
        static public UInt32 _Max;  // max result
        static public int _Nw;  // number of seed words

        /// <summary>
        /// The defaults match a 24-bit subtract-with-carry: modulus 2^24, results 0..2^24-1, 24
        /// seed words.
        /// </summary>
        static SwcTraits()
        {
            _Cy = 1;
            _Mod = 0x1000000;
            _Max = _Mod - 1;
            _Nw = 24;
        }

        /// <summary>
        /// These traits are static and shared, so Init changes the modulus and word count for every
        /// instance.
        /// </summary>
        static public void Init(uint _Mx, int _Nw1)
        {
            // initialize traits
            _Cy = 1;
            _Mod = _Mx;
            _Max = _Mx - 1;
            _Nw = _Nw1;
        }

        /// <summary>
        /// This is how many 32-bit generator outputs make one state word. A modulus of 2^24 needs
        /// 1. A modulus of 0 stands for a full 32-bit word and also needs 1.
        /// </summary>
        static public int _Get_wc()
        {	// get number of words for modulus
            int _Wc;

            if (_Mod == 0)
                _Wc = 1;

            else
            {	// get modulus count
                UInt64 _Bits;

                // The _Bits > 0 test stops the loop once the 64-bit value has shifted out to zero.
                for (_Bits = 1UL << 32, _Wc = 1; 0 < _Bits && _Bits < _Mod; ++_Wc)
                    _Bits <<= 32;
            }

            return (_Wc);
        }

        static public int _Reset(MinStdRand _Gx, UInt32[] _Ax, bool _Readcy)
        {
            int _Wc = _Get_wc();

            for (int _Ix = 0; _Ix < _Nw; ++_Ix)
            {	// fill array
                _Ax[_Ix] = _Gx.Next();
                // Extra words are placed 32 bits higher. With one word per state word this loop
                // does not run.
                for (int _Ix1 = 0; ++_Ix1 < _Wc; )
                    _Ax[_Ix] |= _Gx.Next() << (32 * _Ix1);
            }

            int _Carry = _Reduce(_Ax);

            // With _Readcy the carry is taken from one more generator output instead of from the
            // reduced state.
            if (true == _Readcy)
                return (int)_Gx.Next();
            else
                return _Carry;
        }

        static public int _Reduce(UInt32[] _Ax)
        {
            if (_Mod != 0)
            {	// reduce mod _Mod
                for (int _Ix = 0; _Ix < _Nw; ++_Ix)
                    _Ax[_Ix] %= _Mod;
            }

            // The initial carry is 1 exactly when the last seed word is zero.
            int _Carry = _Ax[_Nw - 1] == 0 ? 1 : 0;
            return _Carry;
        }
    }

    // Subtract and Carry pseudo-random number research base class
    public class SwcBase
    {
        //------------------------------------------------------
        readonly private int short_lag, long_lag;

        protected int _Carry;
        protected UInt32 _Idx;
        protected UInt32[] _Ax;
        //------------------------------------------------------

        public SwcBase()
        {
            short_lag = 10;
            long_lag = 24;
            // The default lags are 10 and 24. The buffer holds 2 * long_lag words used as a ring
            // buffer.
            _Ax = new UInt32[48];

            seed(19780503u);
        }

        public SwcBase(int _Sx, int _Rx, UInt32 _Ds)
        {
            short_lag = _Sx;
            long_lag = _Rx;
            _Ax = new UInt32[2 * _Rx];

            seed(_Ds);
        }

        public void seed(UInt32 _Gx, bool _Readcy = false)
        {	// recompute random seed
            _Seed(_Gx, _Readcy);
        }

        public UInt32 Next()
        {	// next random number
            int _Short_lag = short_lag;
            int _Long_lag = long_lag;

            // The index wraps to 0 after 2 * long_lag outputs. The three branches below pick the
            // lagged words across the wrap.
            int _Ix = (int)(2 * _Long_lag <= _Idx ? 0 : _Idx);

            if (_Ix < _Short_lag)
                _Setx(_Ix, _Ax[_Ix + 2 * _Long_lag - _Short_lag], _Ax[_Ix + _Long_lag]);

            else if (_Ix < _Long_lag)
                _Setx(_Ix, _Ax[_Ix - _Short_lag], _Ax[_Ix + _Long_lag]);

            else
                _Setx(_Ix, _Ax[_Ix - _Short_lag], _Ax[_Ix - _Long_lag]);

            _Idx = (UInt32)(_Ix + 1);
            return _Ax[_Ix];
        }

        //------------------------------------------------------
        protected void _Reset(MinStdRand _Gx, bool _Readcy)
        {	// recompute random seed
            _Carry = SwcTraits._Reset(_Gx, _Ax, _Readcy);
            // Seeding fills words 0..long_lag-1, so output continues from index long_lag.
            _Idx = (uint)long_lag;
        }

        /// <summary>
        /// x = first - carry - second. If this borrows (underflows) or lands at or above the
        /// modulus, the modulus is added back and the carry becomes 1. For example, with mod 2^24:
        /// 5 - 0 - 7 gives 2^24 - 2 with carry 1.
        /// </summary>
        protected void _Setx(int _Ix, UInt32 _First, UInt32 _Second)
        {
            _First = (uint)((int)_First - _Carry);

            uint _Val = _First - _Second;

            if (_First < _Second || !(SwcTraits._Mod > _Val))
            {
                _Val += SwcTraits._Mod;
                _Carry = SwcTraits._Cy;
            }
            else
                _Carry = 0;
            _Ax[_Ix] = _Val;
        }

        protected void _Seed(uint _Gx, bool _Readcy)
        {	// set array from seed
            // The state is filled from a linear congruential generator with multiplier 40014 and
            // modulus 2147483563. A zero seed is replaced by the default 19780503.
            MinStdRand engine = new(40014, 0, 2147483563, _Gx == 0 ? 19780503 : _Gx);

            _Reset(engine, _Readcy);
        }
    }

    // buffered subtract and carry
    public class SubtractWithCarry : SwcBase
    {
        readonly private UInt32 modulus;
        readonly private UInt32 default_seed;

        public SubtractWithCarry()
        {
            modulus = 0x1000000; // 2 ^ 24;
            default_seed = 19780503;
        }

        public SubtractWithCarry(UInt32 _Mx, int _Sx, int _Rx, UInt32 _Ds = 19780503) :
            base(_Sx, _Rx, _Ds)
        {
            modulus = _Mx;
            default_seed = _Ds;
        }
    }

    // real subtract and carry Engine
    [BrideTo.Data.SerAttribute(898, @"C:\Users\builder\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\State\Randomizer.cs")]
    [Serializable]
    public class SubtractWithCarryEngine : SubtractWithCarry, IRandomNumberGenerator, ISerializable
    {
        // private fields

        readonly private UInt32 _Mx;

        readonly private int word_size;

        readonly private int short_lag;
        readonly private int long_lag;

        readonly private int _Kx;

        // Private constructor for serialization
        protected SubtractWithCarryEngine(SerializationInfo info, StreamingContext context) : this()
        {
            _Ax = (uint[])info.GetValue("_Ax", typeof(UInt32[]));
            _Idx = info.GetUInt32("_Idx");
            _Carry = info.GetInt32("_Carry");
        }

        // Serialization interface
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_Ax", _Ax);
            info.AddValue("_Idx", _Idx);
            info.AddValue("_Carry", _Carry);
        }

        // Private constructor for alternate serialization
        internal SubtractWithCarryEngine(BrideTo.Data.Ser ser) : this()
        {
            _Ax = (uint[])ser.GetValue("_Ax", typeof(UInt32[]));
            _Idx = ser.GetUInt32("_Idx");
            _Carry = ser.GetInt32("_Carry");
        }

        // Serialization interface for alternate serialization
        internal void GetObjectData(BrideTo.Data.Ser ser)
        {
            ser.AddValue("_Ax", _Ax);
            ser.AddValue("_Idx", _Idx);
            ser.AddValue("_Carry", _Carry);
        }

        public SubtractWithCarryEngine()
        {
            _Mx = 0x1000000;

            word_size = 24;

            short_lag = 10;
            long_lag = 24;

            _Kx = 1;
        }

        public SubtractWithCarryEngine(int _Wx, int _Sx, int _Rx, UInt32 _Ds) :
            base((uint)(1 << (_Wx - 1) << 1), _Sx, _Rx, _Ds)
        {
            _Mx = (uint)(1 << (_Wx - 1) << 1);

            word_size = _Wx;

            short_lag = _Sx;
            long_lag = _Rx;

            _Kx = 1;
        }

        // Create a clone of this engine
        public object Clone()
        {
            SubtractWithCarryEngine engine = new()
            {
                _Carry = _Carry,
                _Idx = _Idx
            };
            int wordSz = sizeof(uint);
            int st_size = _Ax.Length * wordSz;
            Buffer.BlockCopy(_Ax, 0, engine._Ax, 0, st_size);
            return engine;
        }

        public void Seed(uint _Value = 19780503)
        {	// recompute random seed
            _Seed(_Value, false);
        }
        public void Seed<T>(seed_seq<T> _Seq)
        {	// recompute random seed, from a sequence
            uint[] _Ws = new uint[_Kx * long_lag];

            _Seq.generate(_Ws);

            // arrange into word array
            for (int wstep = 0, j = 0; j < long_lag; ++j, wstep += _Kx)
            {	// accumulate next _Wx at a time
                _Ax[j] = _Ws[wstep];
                for (int k = 0; ++k < _Kx; )
                    _Ax[j] |= _Ws[wstep + k] << (32 * k);
                // A modulus of 0 means no reduction. The carry comes from the last word after
                // reduction.
                if (SwcTraits._Mod != 0)
                    _Ax[j] %= SwcTraits._Mod;
            }

            _Carry = SwcTraits._Reduce(_Ax);
            _Idx = (uint)long_lag;
        }

        public uint Max { get => _Mx - 1; }

        public uint Min { get => 0; }

        public byte[] State
        {
            get
            {
                // return the object state
                byte[] bytes = new byte[(_Ax.Length + 2) * 4];
                Array.Copy(BitConverter.GetBytes(_Idx), 0, bytes, 0, 4);
                Array.Copy(ArrayConverter.GetByteArrayFromIntArray(_Ax), 0, bytes, 4, _Ax.Length * 4);
                Array.Copy(BitConverter.GetBytes(_Carry), 0, bytes, bytes.Length - 4, 4);
                return bytes;
            }
            set
            {
                // set the object state
                uint[] temp = ArrayConverter.GetIntArrayFromByteArray(value);
                _Idx = temp[0];
                Array.Copy(temp, 1, _Ax, 0, _Ax.Length);
                _Carry = (int)temp[temp.Length - 1];
            }
        }
    }

    // PseudorandomNumGen, pseudo-random number generator interface handling randomizer types
    public class PseudorandomNumGen
    {
        public const int APLW_MINSTD_RAND0 = 0;
        public const int STD_MT19937 = -1;
        public const int STD_RANLUX24_BASE = -2;
        public const int STD_MINSTD_RAND = -3;

        public IRandomizerBase randBase;
        public int genType;

        public PseudorandomNumGen()
        {
            // The default engine is seeded with 16807 and no discard. Choosing a type through
            // GenType replaces the engine, so any seed set earlier is lost.
            randBase = new Randomizer<AplStdRand>();
            randBase.SetSeed(16807, 0);
            GenType = APLW_MINSTD_RAND0;
        }

        public int GenType
        {
            get => genType;
            set
            {
                switch (value)
                {
                    case APLW_MINSTD_RAND0: // APLW_MINSTD_RAND0
                        randBase = new Randomizer<AplStdRand>();
                        break;
                    case STD_MT19937: // STD_MT19937
                        randBase = new Randomizer<MersenneTwisterEngine>();
                        break;
                    case STD_RANLUX24_BASE: // STD_RANLUX24_BASE
                        randBase = new Randomizer<SubtractWithCarryEngine>();
                        break;
                    case STD_MINSTD_RAND: // STD_MINSTD_RAND
                        randBase = new Randomizer<MinStdRand>();
                        break;
                    default:
                        // Only the four type codes above are accepted. Any other value raises a
                        // domain error and leaves the current engine and type unchanged.
                        throw new BrideTo.Data.DomainError("");
                }
                genType = value;
            }
        }

        public int GenInt(int n)
        {
            return randBase.RollInt(n);
        }

        public double GenDouble(double n, bool isZero = false)
        {
            return randBase.RollDouble(n, isZero);
        }

        public void SetGenSeed(UInt32 seed, int discard = 0)
        {
            randBase.SetSeed(seed, discard);
        }

        public void SetGenSeed<T>(T[] seed, int discard)
        {
            randBase.SetSeed<T>(new seed_seq<T>(seed), discard);
        }

        public void SetGenDiscard(int discard)
        {
            randBase.SetDiscard(discard);
        }

        public bool SetGenState(byte[] state, int n, int discard)
        {
            return randBase.SetState(state, n, discard);
        }

        public void GetGenState(out byte[] state, out int n, out int discard)
        {
            randBase.GetState(out state, out n, out discard);
        }
    }

    // RANDOMIZER TEMPLATE CLASS
    [Serializable]
    public class Randomizer<T> : IRandomizerBase, ISerializable where T : IRandomNumberGenerator, new()
    {
        private T _eng; // random engine
        private int _discard; // count of initial engine values to discard
        private int _type;

        // Private constructor for serialization
        protected Randomizer(SerializationInfo info, StreamingContext context)
        {
            _eng = (T)info.GetValue("_eng", typeof(T));
            _discard = info.GetInt32("_discard");
            _type = info.GetInt32("_type");
        }

        // Serialization interface
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_eng", _eng);
            info.AddValue("_discard", _discard);
            info.AddValue("_type", _type);
        }

        // Private constructor for alternate serialization
        internal Randomizer(BrideTo.Data.Ser ser)
        {
            _eng = (T)ser.GetValue("_eng", typeof(T));
            _discard = ser.GetInt32("_discard");
            _type = ser.GetInt32("_type");
        }

        // Serialization interface for alternate serialization
        internal void GetObjectData(BrideTo.Data.Ser ser)
        {
            ser.AddValue("_eng", _eng);
            ser.AddValue("_discard", _discard);
            ser.AddValue("_type", _type);
        }

        public Randomizer()
        {
            _eng = new T();
            _discard = 0;
        }

        public object Clone()
        {
            return new Randomizer<T>()
            {
                _eng = (T)_eng.Clone(),
                _discard = _discard,
                _type = _type,
            };
        }

        // IRandomizerBase INTERFACE
        public int RollInt(int n)
        {
            // This maps a draw g in 0..Max onto 0..n-1. For example, with Max = 2147483646 and n =
            // 6, g = Max gives floor(6 * Max / (2^31 - 1)) = 5, and g = 0 gives 0.
            return (int)Math.Floor((Generate() * n) / (_eng.Max + 1.0));
        }

        public double RollDouble(double n, bool isZero = false)
        {
            if (isZero)
            {
                // With isZero the result is a fraction in [0, 1): the draw divided by Max + 1.
                return (double)(Generate() / (_eng.Max + 1.0));
            }
            else
                // n is scaled down by 2^32 and back (exact) so the product cannot overflow to infinity
                return Math.Truncate((double)(Generate() * (n / 4294967296.0)) / (_eng.Max + 1.0) * 4294967296.0);
        }

        public void SetSeed(uint seed, int discardVal)
        {	// seed the randomizer and discard count
            _eng.Seed(seed);
            _discard = discardVal;
        }

        public void SetSeed<U>(seed_seq<U> seedSeq, int discardVal)
        {	// seed the randomizer and discard count
            _eng.Seed<U>(seedSeq);
            _discard = discardVal;
        }

        public void SetDiscard(int discardVal)
        {	// set discard count
            _discard = discardVal;
        }

        public void GetState(out byte[] state, out int n, out int discardVal)
        {	// get state and discard count
            state = (_eng.State);
            n = state.Length;
            discardVal = _discard;
        }

        public bool SetState(byte[] state, int n, int discardVal)
        {	// set state and discard count
            // Only the length given by the caller is checked against the array. The engine's own
            // setter assumes the bytes follow its layout.
            if (n != state.Length)
            {
                return false;
            }
            else
            {
                _eng.State = state;
                _discard = discardVal;
                return true;
            }
        }
        //------------------------------------------------
        private double Generate()
        {	// generate next random number
            // The discard count is used up lazily on the next draw. SetSeed and SetDiscard
            // therefore do not advance the engine, and GetState reports any discards still
            // pending.
            while (_discard != 0)
            {	// discard next value
                _eng.Next();
                _discard--;
            }

            return _eng.Next();
        }

        public int GenType { get => _type; set => _type = value; }
    }

    // ArrayConverter
    public class ArrayConverter
    {
        public static byte[] GetByteArrayFromIntArray(UInt32[] intArray)
        {
            byte[] array = new byte[intArray.Length * 4];
            // Each word is written in the platform byte order that BitConverter uses, 4 bytes per
            // word.
            for (int i = 0; i < intArray.Length; i++)
                Array.Copy(BitConverter.GetBytes(intArray[i]), 0, array, i * 4, 4);
            return array;
        }
        public static UInt32[] GetIntArrayFromByteArray(byte[] byteArray)
        {
            // The conversion reads in steps of 4, so the byte length must be a multiple of 4.
            UInt32[] array = new UInt32[byteArray.Length / 4];
            for (int a = 0; a < byteArray.Length; a += 4) array[a / 4] = BitConverter.ToUInt32(byteArray, a);
            return array;
        }
    }
}
