/*
 * Builds named probability-distribution instances for the ⎕PDist system function from an APL right
 * argument, and supplies its help text. AddNewInstance resolves a seed and a Random from the names
 * in the argument through GetRandomSeed and GetRandomSource. It then picks the matching
 * MathNet.Numerics distribution by name and, for most cases, checks the parameters with the
 * library's IsValidParameterSet. The result and its metadata go into a static dictionary keyed by
 * instance name, which every PDistObject shares, so instances outlive the object that created
 * them. PDistHelp turns the QuadPDistDoc lines into a character result stacked under a title.
 */
using BrideTo.Data;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;

namespace BrideTo.Core.PDist
{
    internal partial class PDistObject
    {
        /// <summary>
        /// Starts as an empty string rather than null, so reading it before any assignment yields
        /// text of length zero.
        /// </summary>
        public string PDistSelf { get; set; } = string.Empty;

        public PDistObject()
        {
        }

        /// <summary>
        /// Static, so a single registry is shared by all PDistObject objects for the life of the
        /// process. Keys use the default string comparer, which is ordinal and case-sensitive, so
        /// instance names 'a' and 'A' are stored as two different entries.
        /// </summary>
        private static Dictionary<string, PDistInstance> dictPDistInstances = new Dictionary<string, PDistInstance>();

        /// <summary>
        /// Validates the right argument, builds the requested distribution over a seeded random
        /// source and registers it under instName. Item 0 of actionArgs is not read here. Items 1
        /// to 3 name the random source, the seed and the distribution, and parameters start at item
        /// 4, so a case taking k parameters needs at least 4 + k items. Every validation failure
        /// throws an APL error before the registry is touched.
        /// </summary>
        private void AddNewInstance(Apl apl, string instName, Aval? actionArgs)
        {
            // A null right argument is reported as an APL DOMAIN error instead of surfacing as a
            // null reference failure further down.
            if (actionArgs == null) throw new DomainError("⎕PDist: Right argument");
            // Only a vector is accepted; a scalar or a matrix gives a RANK error, which makes
            // Shape[0] below the item count.
            if (!(actionArgs.Rank == 1)) throw new RankError("⎕PDist: Right argument");
            // Four items is the floor needed for the three names at items 1 to 3; each
            // distribution case then enforces its own larger minimum.
            if (actionArgs.Shape[0] < 4) throw new LengthError("⎕PDist: right argument");
            // All three names are read with GetString, so these items are expected to be character
            // vectors.
            string rSrcName = actionArgs.Pick(1).GetString();
            string rSeedName = actionArgs.Pick(2).GetString();
            string pDistName = actionArgs.Pick(3).GetString();

            Type tDist;
            object odist;

            // The seed is resolved first because GetRandomSource takes it as input. Both happen
            // before the distribution name is examined, so an unknown distribution name is
            // reported only after the random source has been obtained.
            int rSeed = this.GetRandomSeed(rSeedName);
            Random rSrc = GetRandomSource(rSrcName, rSeed, true);

            // Matching goes through ToUpperInvariant, so 'normal', 'Normal' and 'NORMAL' select
            // the same case under any culture, while pDistName keeps the caller's spelling for
            // storage. Each case checks the length, reads parameters by position, validates,
            // constructs with rSrc and records the concrete Type.
            switch (pDistName.ToUpperInvariant())
            {
                case "BETA":
                    // Two parameters at items 4 and 5 require at least 6 items. For example, a
                    // 5-item argument that stops after alpha gives a LENGTH error rather than an
                    // index failure in Pick.
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double pBeta = actionArgs.Pick(4).GetDouble(); // alpha >0
                    double qBeta = actionArgs.Pick(5).GetDouble(); // beta >0
                    // An invalid pair becomes an APL DOMAIN error here rather than an exception
                    // thrown by the MathNet constructor.
                    if (!Beta.IsValidParameterSet(pBeta, qBeta))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Beta(pBeta, qBeta, rSrc);
                    tDist = typeof(Beta);
                    break;
                case "CAUCHY":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double pCauchy = actionArgs.Pick(4).GetDouble(); // median
                    double qCauchy = actionArgs.Pick(5).GetDouble(); // 0 (exclusive) scale < positive infinity
                    if (!Cauchy.IsValidParameterSet(pCauchy, qCauchy))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Cauchy(pCauchy, qCauchy, rSrc);
                    // The fully qualified name denotes the same MathNet Cauchy type that the
                    // constructor above uses.
                    tDist = typeof(MathNet.Numerics.Distributions.Cauchy);
                    break;
                case "CHI":
                    // A single parameter at item 4, so 5 items are enough.
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // The shape value is read with GetInt because the Chi constructor takes an
                    // integer here.
                    int kChi = actionArgs.Pick(4).GetInt(); // kPos
                    if (!Chi.IsValidParameterSet(kChi))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Chi(kChi, rSrc);
                    tDist = typeof(Chi);
                    break;
                case "CHI-SQUARED":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // Read as a double, so non-integer degrees of freedom such as 2.5 are
                    // accepted, unlike the Chi case above.
                    double vChiSq = actionArgs.Pick(4).GetDouble(); // Degrees of Freedom > 0.
                    if (!ChiSquared.IsValidParameterSet(vChiSq))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new ChiSquared(vChiSq, rSrc);
                    tDist = typeof(ChiSquared);
                    break;
                case "CONTINUOUS-UNIFORM":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double aCU = actionArgs.Pick(4).GetDouble(); // min <= max
                    double bCU = actionArgs.Pick(5).GetDouble(); // min <= max
                    // Both bounds go to the validity check together, so their relative order is
                    // checked there and not in this code.
                    if (!ContinuousUniform.IsValidParameterSet(aCU, bCU))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new ContinuousUniform(aCU, bCU, rSrc);
                    tDist = typeof(ContinuousUniform);
                    break;
                case "ERLANG":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // The shape is read as an integer and the rate as a double, matching the
                    // Erlang constructor's parameter types.
                    int shapeErl = actionArgs.Pick(4).GetInt(); // Shape > 0.0
                    double rateErl = actionArgs.Pick(5).GetDouble(); // Rate > 0.0
                    if (!Erlang.IsValidParameterSet(shapeErl, rateErl))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Erlang(shapeErl, rateErl, rSrc);
                    tDist = typeof(Erlang);
                    break;
                case "EXPONENTIAL":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // The exponential takes only a rate, so the length check allows 5 items.
                    double rateExp = actionArgs.Pick(4).GetDouble(); // Rate > 0.0
                    if (!Exponential.IsValidParameterSet(rateExp))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Exponential(rateExp, rSrc);
                    tDist = typeof(Exponential);
                    break;
                case "FISHER-SNEDECOR":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double d1FS = actionArgs.Pick(4).GetDouble(); // Degrees of freedom 1 > 0.0.
                    double d2FS = actionArgs.Pick(5).GetDouble(); // Degrees of freedom 2 > 0.0.
                    if (!FisherSnedecor.IsValidParameterSet(d1FS, d2FS))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new FisherSnedecor(d1FS, d2FS, rSrc);
                    tDist = typeof(FisherSnedecor);
                    break;
                case "GAMMA":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // Gamma is parameterised here by shape and rate, in that order, taken from
                    // items 4 and 5.
                    double shapeG = actionArgs.Pick(4).GetDouble(); // 0.0 < shape.
                    double rateG = actionArgs.Pick(5).GetDouble(); // 0.0 < rate.
                    if (!Gamma.IsValidParameterSet(shapeG, rateG))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Gamma(shapeG, rateG, rSrc);
                    tDist = typeof(Gamma);
                    break;
                case "INVERSE-GAMMA":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // Inverse gamma takes shape then scale from items 4 and 5.
                    double pIG = actionArgs.Pick(4).GetDouble(); // 0.0 < shape
                    double qIG = actionArgs.Pick(5).GetDouble(); // 0.0 < scale
                    if (!InverseGamma.IsValidParameterSet(pIG, qIG))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new InverseGamma(pIG, qIG, rSrc);
                    tDist = typeof(InverseGamma);
                    break;
                case "LAPLACE":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double pLap = actionArgs.Pick(4).GetDouble(); // -inf < location < +inf
                    double qLap = actionArgs.Pick(5).GetDouble(); // 0 < scale
                    if (!Laplace.IsValidParameterSet(pLap, qLap))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Laplace(pLap, qLap, rSrc);
                    tDist = typeof(Laplace);
                    break;
                case "LOG-NORMAL":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double pLN = actionArgs.Pick(4).GetDouble(); // mu
                    double qLN = actionArgs.Pick(5).GetDouble(); // 0.0 < sigma
                    if (!LogNormal.IsValidParameterSet(pLN, qLN))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new LogNormal(pLN, qLN, rSrc);
                    tDist = typeof(LogNormal);
                    break;
                case "NORMAL":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double pN = actionArgs.Pick(4).GetDouble(); // mu
                    double qN = actionArgs.Pick(5).GetDouble(); // 0.0 <= sigma
                    if (!Normal.IsValidParameterSet(pN, qN))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Normal(pN, qN, rSrc);
                    tDist = typeof(Normal);
                    break;
                case "PARETO":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // Pareto takes scale first and shape second, the same order as items 4 and 5.
                    double kPareto = actionArgs.Pick(4).GetDouble(); // Scale (or minimum) > 0.
                    double aPareto = actionArgs.Pick(5).GetDouble(); // Shape (or index)> 0.
                    if (!Pareto.IsValidParameterSet(kPareto, aPareto))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Pareto(kPareto, aPareto, rSrc);
                    tDist = typeof(Pareto);
                    break;
                case "RAYLEIGH":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    double sigmaRayl = actionArgs.Pick(4).GetDouble(); // Sigma > 0.
                    if (!Rayleigh.IsValidParameterSet(sigmaRayl))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Rayleigh(sigmaRayl, rSrc);
                    tDist = typeof(Rayleigh);
                    break;
                case "STABLE":
                    // Four parameters at items 4 to 7 require at least 8 items.
                    if (actionArgs.Shape[0] < 8)
                        throw new LengthError("⎕PDist: right argument");
                    double aStable = actionArgs.Pick(4).GetDouble(); // 0 (exclusive) and 2 (inclusive) 
                    double bStable = actionArgs.Pick(5).GetDouble(); // -1 <= beta <= 1
                    double cStable = actionArgs.Pick(6).GetDouble(); // c > 0
                    double mStable = actionArgs.Pick(7).GetDouble(); // -inf < m <+inf
                    odist = new Stable(aStable, bStable, cStable, mStable, rSrc);
                    tDist = typeof(Stable);
                    break;
                case "STUDENT-T":
                    // Location, scale and degrees of freedom occupy items 4 to 6, so 7 items are
                    // needed.
                    if (actionArgs.Shape[0] < 7)
                        throw new LengthError("⎕PDist: right argument");
                    double muStT = actionArgs.Pick(4).GetDouble(); // -inf to inf 
                    double sigmaStT = actionArgs.Pick(5).GetDouble(); // 0 exclusive to inf
                    double nuStT = actionArgs.Pick(6).GetDouble(); // 0 exclusive to inf
                    if (!StudentT.IsValidParameterSet(muStT, sigmaStT, nuStT))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new StudentT(muStT, sigmaStT, nuStT, rSrc);
                    tDist = typeof(StudentT);
                    break;
                case "TRIANGULAR":
                    if (actionArgs.Shape[0] < 7)
                        throw new LengthError("⎕PDist: right argument");
                    double a3 = actionArgs.Pick(4).GetDouble(); // Lower
                    double b3 = actionArgs.Pick(5).GetDouble(); // Upper
                    double c3 = actionArgs.Pick(6).GetDouble(); // Mid
                    // The arguments are passed in the order lower, upper, mode, which is the same
                    // order as items 4, 5 and 6.
                    if (!Triangular.IsValidParameterSet(a3, b3, c3))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Triangular(a3, b3, c3, rSrc);
                    tDist = typeof(Triangular);
                    break;
                case "WEIBULL":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // The right argument gives scale at item 4 and shape at item 5, while the
                    // validity check and the constructor take shape first, so the locals are
                    // passed in swapped order. For example, items 4 and 5 of 2 and 1.5 yield scale
                    // 2 and shape 1.5.
                    double scale = actionArgs.Pick(4).GetDouble();
                    double shape = actionArgs.Pick(5).GetDouble();
                    if (!Weibull.IsValidParameterSet(shape, scale))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Weibull(shape, scale, rSrc);
                    tDist = typeof(Weibull);
                    break;
                case "BERNOULLI":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // Bernoulli takes one probability and produces 0 or 1 outcomes.
                    double pB = actionArgs.Pick(4).GetDouble(); // 0 <= p <= 1
                    if (!Bernoulli.IsValidParameterSet(pB))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Bernoulli(pB, rSrc);
                    tDist = typeof(Bernoulli);
                    break;
                case "BINOMIAL":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    double pBin = actionArgs.Pick(4).GetDouble(); // probability 0 <= p <= 1
                    // The trial count is read as an integer and passed after the probability,
                    // matching Binomial's (p, n) order.
                    int nBin = actionArgs.Pick(5).GetInt(); // number of trials, 0 < n
                    if (!Binomial.IsValidParameterSet(pBin, nBin))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Binomial(pBin, nBin, rSrc);
                    tDist = typeof(Binomial);
                    break;
                case "CATEGORICAL":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // AsDouble reads the whole item as a vector of doubles, one weight per
                    // category. With three values, the categories are indices 0, 1 and 2.
                    double[] vCat = actionArgs.Pick(4).AsDouble(); // category probabilities, must all be positive, and are normalized to sum to 1
                    odist = new Categorical(vCat, rSrc);
                    tDist = typeof(Categorical);
                    break;
                case "CONWAY-MAXWELL-POISSON":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // Both values are read as doubles and validated as a pair.
                    double lambdaCMP = actionArgs.Pick(4).GetDouble(); // Rate, must be greater than or equal to zero
                    double nuCMP = actionArgs.Pick(5).GetDouble(); // Exp.value, must be greater than or equal to zero.
                    if (!ConwayMaxwellPoisson.IsValidParameterSet(lambdaCMP, nuCMP))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new ConwayMaxwellPoisson(lambdaCMP, nuCMP, rSrc);
                    tDist = typeof(ConwayMaxwellPoisson);
                    break;
                case "DISCRETE-UNIFORM":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // Both bounds are read as integers because the discrete uniform distribution
                    // ranges over integers.
                    int lowerDU = actionArgs.Pick(4).GetInt(); // for example integer min <= max
                    int upperDU = actionArgs.Pick(5).GetInt(); // for example integer min <= max
                    if (!DiscreteUniform.IsValidParameterSet(lowerDU, upperDU))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new DiscreteUniform(lowerDU, upperDU, rSrc);
                    tDist = typeof(DiscreteUniform);
                    break;
                case "GEOMETRIC":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // Geometric takes a single success probability from item 4.
                    double pG = actionArgs.Pick(4).GetDouble(); // Probability > 0.0. and <= 1.0
                    if (!Geometric.IsValidParameterSet(pG))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Geometric(pG, rSrc);
                    tDist = typeof(Geometric);
                    break;
                case "HYPER-GEOMETRIC":
                    if (actionArgs.Shape[0] < 7)
                        throw new LengthError("⎕PDist: right argument");
                    // All three values are integers and are passed in the order population,
                    // successes, draws.
                    int nHG = actionArgs.Pick(4).GetInt(); // Population > 1
                    int mHG = actionArgs.Pick(5).GetInt(); //  Successes 0 <= M <= Population
                    int kHG = actionArgs.Pick(6).GetInt(); // Draws, 0 <= K <= Population
                    if (!Hypergeometric.IsValidParameterSet(nHG, mHG, kHG))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Hypergeometric(nHG, mHG, kHG, rSrc);
                    tDist = typeof(Hypergeometric);
                    break;
                case "NEGATIVE-BINOMIAL":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // The success count is read as a double, so non-integer values reach the
                    // validity check unchanged.
                    double rNB = actionArgs.Pick(4).GetDouble(); // No. of successes 0 < r.
                    double pNB = actionArgs.Pick(5).GetDouble(); // Success prob 0 <= p <= 1.
                    if (!NegativeBinomial.IsValidParameterSet(rNB, pNB))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new NegativeBinomial(rNB, pNB, rSrc);
                    tDist = typeof(NegativeBinomial);
                    break;
                case "POISSON":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // Poisson needs only its rate, so 5 items are sufficient.
                    double pP = actionArgs.Pick(4).GetDouble(); // Lambda 0 <= lambda.
                    if (!Poisson.IsValidParameterSet(pP))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Poisson(pP, rSrc);
                    tDist = typeof(Poisson);
                    break;
                case "ZIPF":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // The exponent is a double and the element count an integer, matching Zipf's
                    // (s, n) constructor.
                    double sZIP = actionArgs.Pick(4).GetDouble(); // Exponent s > 0
                    int nZIP = actionArgs.Pick(5).GetInt(); // Number of Elements, N > 0
                    if (!Zipf.IsValidParameterSet(sZIP, nZIP))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Zipf(sZIP, nZIP, rSrc);
                    tDist = typeof(Zipf);
                    break;
                case "DIRICHLET":
                    if (actionArgs.Shape[0] < 5)
                        throw new LengthError("⎕PDist: right argument");
                    // The Dirichlet parameters come from a single nested item read as a double
                    // vector, with one value per component.
                    double[] vDir = actionArgs.Pick(4).AsDouble();
                    if (!Dirichlet.IsValidParameterSet(vDir))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Dirichlet(vDir, rSrc);
                    tDist = typeof(Dirichlet);
                    break;
                case "INVERSEWISHART":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    int WVinDOF = actionArgs.Pick(4).GetInt();
                    Aval WVMat = actionArgs.Pick(5);
                    // The matrix item is converted to a MathNet DenseMatrix, with "Right" passed
                    // as the side name for the conversion.
                    DenseMatrix WVinMatrix = Quad.MathNetAvalToDenseMatrixDouble(apl, WVMat, "Right");
                    if (!InverseWishart.IsValidParameterSet(WVinDOF, WVinMatrix))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new InverseWishart(WVinDOF, WVinMatrix, rSrc);
                    tDist = typeof(InverseWishart);
                    break;
                case "MATRIXNORMAL":
                    if (actionArgs.Shape[0] < 7)
                        throw new LengthError("⎕PDist: right argument");
                    // The three matrices come from items 4, 5 and 6 and are converted separately;
                    // the validity check then tests them together.
                    DenseMatrix MatM = Quad.MathNetAvalToDenseMatrixDouble(apl, actionArgs.Pick(4), "Right");
                    DenseMatrix MatU = Quad.MathNetAvalToDenseMatrixDouble(apl, actionArgs.Pick(5), "Right");
                    DenseMatrix MatV = Quad.MathNetAvalToDenseMatrixDouble(apl, actionArgs.Pick(6), "Right");
                    if (!MatrixNormal.IsValidParameterSet(MatM, MatU, MatV))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new MatrixNormal(MatM, MatU, MatV, rSrc);
                    tDist = typeof(MatrixNormal);
                    break;
                case "MULTINOMIAL":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    // The probability vector comes from item 4 and the integer number of trials
                    // from item 5.
                    double[] vMn = actionArgs.Pick(4).AsDouble();
                    int nMn = actionArgs.Pick(5).GetInt();
                    if (!Multinomial.IsValidParameterSet(vMn, nMn))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Multinomial(vMn, nMn, rSrc);
                    tDist = typeof(Multinomial);
                    break;
                case "NORMALGAMMA":
                    // Normal-gamma uses four scalar parameters at items 4 to 7, so 8 items are
                    // needed.
                    if (actionArgs.Shape[0] < 8)
                        throw new LengthError("⎕PDist: right argument");
                    double mu = actionArgs.Pick(4).GetDouble();
                    double kappa = actionArgs.Pick(5).GetDouble();
                    double alphaNG = actionArgs.Pick(6).GetDouble();
                    double beta = actionArgs.Pick(7).GetDouble();
                    if (!NormalGamma.IsValidParameterSet(mu, kappa, alphaNG, beta))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new NormalGamma(mu, kappa, alphaNG, beta, rSrc);
                    tDist = typeof(NormalGamma);
                    break;
                case "WISHART":
                    if (actionArgs.Shape[0] < 6)
                        throw new LengthError("⎕PDist: right argument");
                    int DOF = actionArgs.Pick(4).GetInt();
                    Aval InMat = actionArgs.Pick(5);
                    // Converted the same way as the inverse Wishart matrix, with the integer
                    // degrees of freedom read from item 4.
                    DenseMatrix MatInput = Quad.MathNetAvalToDenseMatrixDouble(apl, InMat, "Right");
                    if (!Wishart.IsValidParameterSet(DOF, MatInput))
                        throw new DomainError("⎕PDist: Parameter set invalid");
                    odist = new Wishart(DOF, MatInput, rSrc);
                    tDist = typeof(Wishart);
                    break;
                default:
                    // Any other name ends here as a DOMAIN error that quotes the name exactly as
                    // the caller spelled it.
                    throw new DomainError($"⎕PDist: right argument: PDistName {pDistName} not recognized");
            }

            // The record keeps the source and seed names, the resolved seed, the Random, the
            // distribution name as given, the concrete Type and the distribution itself. The Type
            // is stored alongside because dist is typed only as object.
            PDistInstance pdistinstance = new()
            {
                rSeedName = rSeedName,
                rSeed = rSeed,
                rSrcName = rSrcName,
                rSrc = rSrc,
                pDistName = pDistName,
                distType = tDist,
                dist = odist
            };

            // Dictionary.Add throws ArgumentException when instName is already present.
            // Re-creating an existing name therefore fails and leaves the earlier instance in
            // place, and nothing in this method converts that into an APL error.
            dictPDistInstances.Add(instName, pdistinstance);

            return;
        }

        /// <summary>
        /// Help text that PDistHelp renders, one string per output row; the empty strings become
        /// blank separator rows.
        /// </summary>
        internal static string[] QuadPDistDoc = new string[]
        {
"⎕PDist Object Actions:",
"           '#' ⎕PDist 'Clear'",
"Int32    ← '#' ⎕PDist 'Count'",
"instName ← '#' ⎕PDist 'Create' instName rndSrcName rndSeedName distName param1 ...",
"           '#' ⎕PDist 'Delete' instName",
"text     ← '#' ⎕PDist 'Help'",
"text     ← '#' ⎕PDist '?'",
"text[][] ← '#' ⎕PDist 'Instances'",
"instName ← '#' ⎕PDist 'New' instName rndSrcName rndSeedName distName param1 ...",
"",
"⎕PDist Instance Actions",
"ns                   ← instName ⎕PDist 'CumDist' ns",
"ns                   ← instName ⎕PDist 'Density' ns",
"ns                   ← instName ⎕PDist 'DensityLn' ns",
"ns                   ← instName ⎕PDist 'InvCumDist' ns",
"ns                   ← instName ⎕PDist 'Probability' ns",
"ns                   ← instName ⎕PDist 'ProbabilityLn' ns",
"rank2Array           ← instName ⎕PDist 'Properties'",
"(rndSrcNm rndSeedNm) ← instName ⎕PDist instanceName [rndSrcNm rndSeedNm]",
"ns[]                 ← instName ⎕PDist 'Samples' #samples",
"instName             ← instName ⎕PDist 'Self'",
"",
"Notes:",
"An exception will be thrown is the action does not apply to the distribution",
"ns: Numeric value: Int32 or Double, scalar or vector depending on the distribution"
        };

        /// <summary>
        /// Starts from the title and, for each documentation line in order, places that line under
        /// the result so far through Quad.OVER. Each line is trimmed of trailing blanks first,
        /// because the column padding in QuadPDistDoc is only needed inside the strings.
        /// </summary>
        private static Aval PDistHelp(Apl apl)
        {
            Aval m = Aval.MakeChars("⎕PDist Documentation");
            foreach (var hline in QuadPDistDoc)
            {
                m = Quad.OVER(apl, m, Aval.MakeChars(hline.TrimEnd()));
            }
            return m;
        }
    }
}
