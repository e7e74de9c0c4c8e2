/*
 * Dispatches ⎕PDist requests either to the object itself, which keeps a dictionary of named
 * distribution instances, or to one instance, whose distribution answers statistical queries.
 * Object actions take the instance name from the first item of the right argument. Instance
 * actions take the name from the left argument and fail if it is not in the dictionary. Instance
 * actions read the first item (or, for a few distributions, two items, a vector or a matrix) from
 * the right argument, call the matching member on the instance's distribution, and wrap the
 * outcome in an Aval demoted in place. An instance must be made by CREATE or NEW before any
 * instance action can use its name, and CLEAR or DELETE make later instance actions on that name
 * fail.
 */
using BrideTo.Data;

namespace BrideTo.Core.PDist;

internal partial class PDistObject {
    /// <summary>
    /// Returns null only for CLEAR and DELETE; every other path returns an Aval or throws
    /// DomainError or LengthError. Action names are matched after ToUpperInvariant, so case does
    /// not matter, and larg is read only for instance actions.
    /// </summary>
    internal Aval? QdPDist(Apl apl, string larg, string action, bool isObjectAction, Aval? actionArgs) {
        // Set by the matrix and vector conversions in PROPERTIES and SAMPLES; in PROPERTIES a true
        // value makes that row's value N/A.
        bool failed = false;
        string? errorMessage = null;
        string instanceName;
        PDistInstance pDistInst;

        // ⎕pdist has two modes:
        // 1) The object can execute one of several actions
        // 2) An instance of a Primitive Distribution can execute one of several actions.
        // "isObjectAction" is true if the object is to execute its own action

        if (isObjectAction) {
            // The PDist "object" can execute the CLEAR, COUNT, CREATE, DELETE, HELP, INSTANCES and NEW actions
            switch (action.ToUpperInvariant()) {
                case "CLEAR": // Clear() removes all instances
                    dictPDistInstances.Clear();
                    return null;
                case "COUNT": // Count() returns the number of instances
                    return new Aval(dictPDistInstances.Count);
                case "CREATE": // if it exists, named instanceName is deleted before being recreated.
                    if (actionArgs == null)
                        throw new DomainError("⎕PDist: Right argument: Instance name is required");
                    // The name is the first item of the right argument. AddNewInstance is given
                    // the whole right argument, so it sees any further items as well, and it
                    // stores the instance under this name.
                    instanceName = actionArgs.Pick(0).GetString();
                    // Removing first lets CREATE replace an instance of the same name, discarding
                    // its distribution and random-source settings, whereas NEW below refuses an
                    // existing name.
                    if (dictPDistInstances.Keys.Contains(instanceName))
                        dictPDistInstances.Remove(instanceName);
                    AddNewInstance(apl, instanceName, actionArgs);
                    // Returns the name as a character vector, so the caller can use it directly as
                    // the left argument of instance actions.
                    return Aval.MakeChars(instanceName);
                case "DELETE":
                    if (actionArgs == null)
                        throw new DomainError("⎕PDist: Right argument: Instance name is required");
                    // As with CREATE, only the first item names the instance, so one DELETE
                    // removes at most one instance.
                    instanceName = actionArgs.Pick(0).GetString();
                    if (dictPDistInstances.Keys.Contains(instanceName)) {
                        dictPDistInstances.Remove(instanceName);
                        // no error message if instance doesn't exist.
                    }
                    return null;
                case "?":
                case "HELP":
                    return PDistHelp(apl);
                case "INSTANCES":
                    // The names are copied to a list so they can be indexed by position when
                    // filling the nested result.
                    var instances = dictPDistInstances.Keys.ToList();
                    // With no instances, the result is an empty vector made by reshaping an
                    // enclosed constant to length 0, so the empty result takes its prototype from
                    // that constant rather than from any name.
                    if (instances.Count == 0)
                        return Prim.Reshape(apl, new Aval(0), Prim.Enclose(apl, Aval.Const(MC.MC0RHOC))).DemoteCharToZc();
                    // One nested slot per name; e.g. instances named A and Bc give a 2-item nested
                    // vector holding 'A' and 'Bc' before Demote.
                    var fillArgs = new Aval(Aval.DT_NEST, instances.Count);
                    for (int i = 0; i < dictPDistInstances.Count; i++)
                        fillArgs.UnPick(i, Aval.MakeChars(instances[i]));
                    return Aval.Demote(fillArgs);
                case "NEW": // if it already exists, throws an error.
                    if (actionArgs == null)
                        throw new DomainError("⎕PDist: Right argument: Instance name is required");
                    instanceName = actionArgs.Pick(0).GetString();
                    // This check is the only difference between NEW and CREATE: an existing name
                    // raises DomainError instead of being replaced.
                    if (dictPDistInstances.Keys.Contains(instanceName))
                        throw new DomainError($"⎕PDist: Instance {instanceName} already exists");
                    AddNewInstance(apl, instanceName, actionArgs);
                    return Aval.MakeChars(instanceName);
                // An object action outside the list above raises DomainError naming the action;
                // instance actions such as CUMDIST are not accepted in this mode.
                default:
                    throw new DomainError($"⎕PDist: Object action {action} unknown");
            }
        }
        // The PDist object is now executing Instance Methods (functions)
        // First, check that the action has an active instance
        if ( ! dictPDistInstances.Keys.Contains(larg))
            throw new DomainError($"⎕PDist: Left argument: instance {larg} does not exist");
        // From here larg is the instance name; it was checked against the dictionary just above,
        // so the lookup on the next line finds an entry.
        instanceName = larg;
        pDistInst = dictPDistInstances[instanceName];

        // Each instance branch either assigns rslt on every path that reaches its IpDemote or
        // throws.
        Aval rslt;

        // Instance actions are also matched case-insensitively. The distribution-specific branches
        // inside switch on distType.Name, except SAMPLES, which switches on the uppercased
        // pDistName.
        switch (action.ToUpperInvariant()) {
            case "CUMDIST": {
                // CheckForMethod is given the method name and runs before the argument check, so
                // it runs even when the right argument is missing.
                CheckForMethod(pDistInst, "CumulativeDistribution");
                // actionArgs is null-checked here; the first item holds the argument.
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("");
                // Only the first item is used; any further items in the right argument are
                // ignored.
                double x = actionArgs.Pick(0).GetDouble();
                rslt = new Aval(pDistInst.dist.CumulativeDistribution(x));
                // The result is demoted in place, as every numeric instance result below is before
                // it is returned.
                rslt.IpDemote();
                return rslt;
            }
            case "DENSITY": {
                CheckForMethod(pDistInst, "Density");
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("");
                // Multivariate and matrix distributions need arguments of other shapes, so this
                // switch chooses how to read the right argument by the distribution's type name.
                // All other distributions take a single double.
                switch (pDistInst.distType.Name) {
                    case "Dirichlet":
                        // For Dirichlet the first item must itself be a numeric vector, and all of
                        // its elements are summed.
                        var xs = actionArgs.Pick(0).AsDouble();
                        double sum = 0.0;
                        for (int i = 0; i < xs.Length; i++) 
                            sum += xs[i];
                        // The Dirichlet argument must sum to 1 within ⎕CT, so rounding in the
                        // sum (0.7 0.2 0.1 adds to 0.9999999999999999) does not reject it.
                        if (Num.qctcomp(1, sum, apl.QuadCT) != 0)
                            throw new DomainError("⎕PDist: Dirichlet: 1≠+/args");
                        // Reached only when the sum passes, so Density gets a vector summing to 1
                        // within ⎕CT; e.g. 0.5 0.6 sums to 1.1 and is rejected above.
                        rslt = new Aval(pDistInst.dist.Density(xs));
                        break;
                    case "InverseWishart":
                    case "Wishart": {
                            var ax = actionArgs.Pick(0);
                            // The first item is converted to a MathNet dense double matrix before
                            // Density is called with it.
                            var mx = Quad.MathNetAvalToDenseMatrixDouble(apl, ax, "right");
                            rslt = new Aval(pDistInst.dist.Density(mx));
                        }
                        break;
                    case "NormalGamma": {
                            // expect args to be 2 doubles
                            double mean = actionArgs.Pick(0).GetDouble();
                            // The first two items give mean and precision; e.g. a right argument
                            // of 0 2 gives mean 0 and precision 2, which are combined into one
                            // MeanPrecisionPair.
                            double precision = actionArgs.Pick(1).GetDouble();
                            var mu = new MathNet.Numerics.Distributions.MeanPrecisionPair(mean, precision);
                            rslt = new Aval(pDistInst.dist.Density(mu));
                        }
                        break;
                    default:
                        // Univariate distributions take the first item as one double, e.g. 0 for
                        // the density at zero.
                        var x1 = actionArgs.Pick(0).GetDouble();
                        rslt = new Aval(pDistInst.dist.Density(x1));
                        break;
                }
                rslt.IpDemote();
                return rslt;
            }
            case "DENSITYLN":
                // Mirrors DENSITY branch for branch but calls DensityLn; the Dirichlet sum check
                // and the Wishart and NormalGamma argument handling are the same.
                CheckForMethod(pDistInst, "DensityLn");
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("");
                switch (pDistInst.distType.Name) {
                    case "Dirichlet": {
                            var xs = actionArgs.Pick(0).AsDouble();
                            double sum = 0.0;
                            for (int i = 0; i < xs.Length; i++)
                                sum += xs[i];
                            // Same ⎕CT tolerance as in DENSITY, so the log density is computed
                            // only for vectors summing to 1.
                            if (Num.qctcomp(1, sum, apl.QuadCT) != 0)
                                throw new DomainError("⎕PDist: Dirichlet: 1≠+/args");
                            rslt = new Aval(pDistInst.dist.DensityLn(xs));
                        }
                        break;
                    case "InverseWishart":
                    case "Wishart": {
                            var ax = actionArgs.Pick(0);
                            var mx = Quad.MathNetAvalToDenseMatrixDouble(apl, ax, "right");
                            rslt = new Aval(pDistInst.dist.DensityLn(mx));
                        }
                        break;
                    case "NormalGamma": {
                            // expect args to be 2 doubles
                            double mean = actionArgs.Pick(0).GetDouble();
                            double precision = actionArgs.Pick(1).GetDouble();
                            var mu = new MathNet.Numerics.Distributions.MeanPrecisionPair(mean, precision);
                            rslt = new Aval(pDistInst.dist.DensityLn(mu));
                        }
                        break;
                    default:
                        var x1 = actionArgs.Pick(0).GetDouble();
                        rslt = new Aval(pDistInst.dist.DensityLn(x1));
                        break;
                }
                rslt.IpDemote();
                return rslt;
            case "INVCUMDIST":
                CheckForMethod(pDistInst, "InverseCumulativeDistribution");
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("");
                // Whether p must lie in a given range is left to the distribution; anything it
                // throws becomes a DomainError below.
                double p = actionArgs.Pick(0).GetDouble();
                try {
                    // The call goes through dynamic, so the member is resolved on the
                    // distribution's runtime type. The result is also dynamic, so the Aval
                    // constructor overload is chosen at run time.
                    dynamic icumd = ((dynamic)pDistInst.dist).InverseCumulativeDistribution(p);
                    rslt = new Aval(icumd);
                    rslt.IpDemote();
                } catch (Exception e) {
                    throw new DomainError("⎕PDist: " + e.Message);
                }
                return rslt;
            case "PROBABILITY":
                CheckForMethod(pDistInst, "Probability");
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("");
                switch (pDistInst.distType.Name) {
                    // Multinomial probabilities take a whole vector of integer counts from the
                    // first item.
                    case "Multinomial":
                        var xis = actionArgs.Pick(0).AsInt();
                        rslt = new Aval(pDistInst.dist.Probability(xis));
                        break;
                    default:
                        var firstArg = actionArgs.Pick(0);
                        // The type Get1stArgType returns for Probability decides the conversion:
                        // int means the first item is read with GetInt, and any other type means
                        // it is read with GetDouble.
                        var xt = Get1stArgType(pDistInst, "Probability");
                        if (xt == typeof(int)) {
                            var x1 = firstArg.GetInt();
                            rslt = new Aval(pDistInst.dist.Probability(x1));
                            break;
                        }
                        double x = firstArg.GetDouble();
                        rslt = new Aval(pDistInst.dist.Probability(x));
                        break;
                }
                rslt.IpDemote();
                return rslt;
            case "PROBABILITYLN":
                // Same structure as PROBABILITY, with ProbabilityLn checked and called instead.
                CheckForMethod(pDistInst, "ProbabilityLn");
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("");
                switch (pDistInst.distType.Name) {
                    case "Multinomial":
                        var xis = actionArgs.Pick(0).AsInt();
                        rslt = new Aval(pDistInst.dist.ProbabilityLn(xis));
                        break;
                    default:
                        var firstArg = actionArgs.Pick(0);
                        // The lookup uses the ProbabilityLn name, so that method's own first
                        // parameter type decides between int and double.
                        var xt = Get1stArgType(pDistInst, "ProbabilityLn");
                        if (xt == typeof(int)) {
                            var x1 = firstArg.GetInt();
                            rslt = new Aval(pDistInst.dist.ProbabilityLn(x1));
                            break;
                        }
                        var x = firstArg.GetDouble();
                        rslt = new Aval(pDistInst.dist.ProbabilityLn(x));
                        break;
                }
                rslt.IpDemote();
                return rslt;
            case "PROPERTIES":
                // The result is a 15-row, 2-column nested matrix of name/value pairs filled in
                // row-major order. item is the ravel index of the current row's name and item+1
                // that of its value, so item steps by 2 per row.
                Aval res = new Aval(Aval.DT_NEST, [15, 2]);
                int item = 0;
                res.UnPick(item, Aval.MakeChars("Distribution Name"));
                res.UnPick(item + 1, Aval.MakeChars(pDistInst.pDistName));
                item = item + 2;
                // Some distributions have the property Dimension, some do not.
                res.UnPick(item, Aval.MakeChars("Dimension"));
                // Each optional property is probed on the instance first; if it is absent, the
                // value cell gets the text N/A, so the table keeps all 15 rows.
                if (PropertyExists(pDistInst, "Dimension"))
                    res.UnPick(item + 1, new Aval(pDistInst.dist.Dimension));
                else
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Entropy"));
                if (PropertyExists(pDistInst, "Entropy"))
                    res.UnPick(item + 1, new Aval(pDistInst.dist.Entropy));
                else
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Maximum"));
                // Clamped with Math.Min, so an upper bound of +∞ is shown as double.MaxValue, the
                // largest finite double.
                if (PropertyExists(pDistInst, "Maximum"))
                    res.UnPick(item + 1, new Aval(Math.Min(double.MaxValue, pDistInst.dist.Maximum)));
                else
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Mean"));
                if (PropertyExists(pDistInst, "Mean")) {
                    // Matrix-valued means are converted to a matrix Aval; if the conversion fails,
                    // the row shows N/A instead of raising an error.
                    if (pDistInst.distType == typeof(MathNet.Numerics.Distributions.InverseWishart)
                        || pDistInst.distType == typeof(MathNet.Numerics.Distributions.Wishart)
                        || pDistInst.distType == typeof(MathNet.Numerics.Distributions.MatrixNormal)) {
                        var mm = Quad.MathNetMatrixToAval(apl, pDistInst.dist.Mean, out failed, out errorMessage, false);
                        if (failed)
                            res.UnPick(item + 1, Aval.MakeChars("N/A"));
                        else
                            res.UnPick(item + 1, mm);
                    } else if (pDistInst.distType == typeof(MathNet.Numerics.Distributions.NormalGamma)) {
                        // NormalGamma's mean is a MeanPrecisionPair, shown as a two-element vector
                        // with the mean first and the precision second.
                        var mx = pDistInst.dist.Mean;
                        res.UnPick(item + 1, new Aval(new double[] { (double)mx.Mean, (double)mx.Precision}));
                    } else if (pDistInst.distType == typeof(MathNet.Numerics.Distributions.Multinomial)) {
                        // Multinomial's mean is a vector; it goes through the vector helper and
                        // shows N/A if that conversion fails.
                        var mx = pDistInst.dist.Mean;
                        var mmvd = Quad.MathNetVectorDoubleToAval(mx, out failed, out errorMessage, false);
                        if (failed)
                            res.UnPick(item + 1, Aval.MakeChars("N/A"));
                        else
                            res.UnPick(item + 1, mmvd);
                    } else {
                        // Every other distribution with a Mean has a scalar mean.
                        res.UnPick(item + 1, new Aval(pDistInst.dist.Mean));
                    }
                } else {
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                }
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Median"));
                if (PropertyExists(pDistInst, "Median"))
                    res.UnPick(item + 1, new Aval(pDistInst.dist.Median));
                else
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Minimum"));
                // The mirror of Maximum: Math.Max turns a lower bound of −∞ into double.MinValue,
                // the most negative finite double.
                if (PropertyExists(pDistInst, "Minimum"))
                    res.UnPick(item + 1, new Aval(Math.Max(double.MinValue, pDistInst.dist.Minimum)));
                else
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Mode"));
                if (PropertyExists(pDistInst, "Mode")) {
                    // Only the two Wishart types get a matrix mode here; every other distribution
                    // with a Mode is stored as a scalar.
                    if (pDistInst.distType == typeof(MathNet.Numerics.Distributions.InverseWishart)
                    || pDistInst.distType == typeof(MathNet.Numerics.Distributions.Wishart)) {
                        var mm = Quad.MathNetMatrixToAval(apl, pDistInst.dist.Mode, out failed, out errorMessage, false);
                        if (failed)
                            res.UnPick(item + 1, Aval.MakeChars("N/A"));
                        else
                            res.UnPick(item + 1, mm);
                    } else {
                        res.UnPick(item + 1, new Aval(pDistInst.dist.Mode));
                    }
                } else {
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                }
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Precision"));
                if (PropertyExists(pDistInst, "Precision"))
                    res.UnPick(item + 1, new Aval(pDistInst.dist.Precision));
                else
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                // The three random-source rows are always filled from the instance's own fields
                // rather than probed on the distribution.
                res.UnPick(item, Aval.MakeChars("Random Seed"));
                res.UnPick(item + 1, new Aval(pDistInst.rSeed));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Random Seed Name"));
                res.UnPick(item + 1, Aval.MakeChars(pDistInst.rSeedName));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Random Source Name"));
                res.UnPick(item + 1, Aval.MakeChars(pDistInst.rSrcName));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Skewness"));
                if (PropertyExists(pDistInst, "Skewness"))
                    res.UnPick(item + 1, new Aval(pDistInst.dist.Skewness));
                else 
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Standard Deviation"));
                // The row is labelled Standard Deviation, but the member probed and read on the
                // distribution is StdDev.
                if (PropertyExists(pDistInst, "StdDev"))
                    res.UnPick(item + 1, new Aval(pDistInst.dist.StdDev));
                else 
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                item = item + 2;
                res.UnPick(item, Aval.MakeChars("Variance"));
                if (PropertyExists(pDistInst, "Variance")) {
                    // Variance follows the Mean pattern: a matrix for the Wishart types, a
                    // mean/precision pair for NormalGamma and a scalar otherwise.
                    if (pDistInst.distType == typeof(MathNet.Numerics.Distributions.InverseWishart)
                        || pDistInst.distType == typeof(MathNet.Numerics.Distributions.Wishart)) {
                        var mm = Quad.MathNetMatrixToAval(apl, pDistInst.dist.Variance, out failed, out errorMessage, false);
                        if (failed)
                            res.UnPick(item + 1, Aval.MakeChars("N/A"));
                        else
                            res.UnPick(item + 1, mm);
                    } else if (pDistInst.distType == typeof(MathNet.Numerics.Distributions.NormalGamma)) {
                        var mx = pDistInst.dist.Variance;
                        res.UnPick(item + 1, new Aval(new double[] { (double)mx.Mean, (double)mx.Precision }));
                    } else {
                        res.UnPick(item + 1, new Aval(pDistInst.dist.Variance));
                    }
                } else {
                    res.UnPick(item + 1, Aval.MakeChars("N/A"));
                }
                // After the fifteenth row item is 30, the full ravel length of the 15×2 table.
                item = item + 2;
                res.IpDemote();
                return res;
            case "RANDOMSOURCE":
                // The current source and seed names are captured before any change, so this action
                // returns the earlier settings whether it only queries or also sets.
                Aval res1 = new Aval(Aval.DT_NEST, [2]);
                res1.UnPick(0, Aval.MakeChars(pDistInst.rSrcName));
                res1.UnPick(1, Aval.MakeChars(pDistInst.rSeedName));
                res1.IpDemote();
                // With no right argument this is a pure query and nothing on the instance changes.
                if (actionArgs == null) { 
                    return res1;
                }
                // Setting needs two items: a random source name first, then a random seed name.
                if (actionArgs.Shape[0] < 2)
                    throw new LengthError("⎕PDist: right argument");
                string randomSourceName = actionArgs.Pick(0).GetString();
                string randomSeedName = actionArgs.Pick(1).GetString();
                // The seed name is turned into an int seed first, because GetRandomSource needs
                // that seed to build the generator.
                int seedValue = GetRandomSeed(randomSeedName);
                Random rSrc = GetRandomSource(randomSourceName, seedValue, true);
                // The new generator is installed on the distribution, so later SAMPLES draw from
                // it. The stored names are then updated, so PROPERTIES and later RANDOMSOURCE
                // calls report the new names.
                pDistInst.dist.RandomSource = rSrc;
                pDistInst.rSrcName = randomSourceName;
                pDistInst.rSeedName = randomSeedName;
                return res1;
            case "SAMPLES":
                if (actionArgs == null || actionArgs.Shape[0] < 1)
                    throw new LengthError("⎕PDist: Samples: right argument");
                // The first item is the number of draws; a count of 0 gives empty results.
                int arg = actionArgs.Pick(0).GetInt();
                // The sample shape is chosen by the uppercased distribution name rather than the
                // type. Discrete names fill an int array, continuous names fill a double array,
                // and multivariate names build a nested vector one Sample() call at a time.
                switch (pDistInst.pDistName.ToUpperInvariant()) {
                    case "BERNOULLI":
                    case "BINOMIAL":
                    case "CATEGORICAL":
                    case "CONWAY-MAXWELL-POISSON":
                    case "DISCRETE-UNIFORM":
                    case "GEOMETRIC":
                    case "HYPER-GEOMETRIC":
                    case "NEGATIVE-BINOMIAL":
                    case "POISSON":
                    case "ZIPF": {
                            var xi = new int[arg];
                            // Samples fills the array made on the previous line, so its length arg
                            // is the number of draws.
                            pDistInst.dist.Samples(xi);
                            rslt = new Aval(xi);
                        }
                        break;
                    case "BETA":
                    case "CAUCHY":
                    case "CHI":
                    case "CHI-SQUARED":
                    case "CONTINUOUS-UNIFORM":
                    case "ERLANG":
                    case "EXPONENTIAL":
                    case "FISHER-SNEDECOR":
                    case "GAMMA":
                    case "INVERSE-GAMMA":
                    case "LAPLACE":
                    case "LOG-NORMAL":
                    case "NORMAL":
                    case "PARETO":
                    case "RAYLEIGH":
                    case "STABLE":
                    case "STUDENT-T":
                    case "TRIANGULAR":
                    case "WEIBULL": {
                            var xd = new double[arg];
                            pDistInst.dist.Samples(xd);
                            rslt = new Aval(xd);
                        }
                        break;
                    case "DIRICHLET": {
                            // Each Dirichlet draw is a whole vector, so the draws become the items
                            // of a nested vector of length arg.
                            rslt = new Aval(Aval.DT_NEST, [arg]);
                            for (int i = 0; i < arg; i++) {
                                rslt.UnPick(i, new Aval(pDistInst.dist.Sample()));
                            }
                        }
                        break;
                    case "INVERSEWISHART":
                    case "MATRIXNORMAL":
                    case "WISHART":
                        rslt = new Aval(Aval.DT_NEST, [arg]);
                        for (int i = 0; i < arg; i++) {
                            var skill = pDistInst.dist.Sample();
                            // Each matrix draw is converted to a matrix Aval before it is stored;
                            // e.g. 3 draws give a 3-item nested vector of matrices.
                            var zk = Quad.MathNetMatrixToAval(apl, skill, out failed, out errorMessage, true);
                            rslt.UnPick(i, zk);
                        }
                        break;
                    case "MULTINOMIAL":
                        rslt = new Aval(Aval.DT_NEST, [arg]);
                        for (int i = 0; i < arg; i++) {
                            // Each multinomial draw is stored whole as one nested item.
                            var skill = pDistInst.dist.Sample();
                            rslt.UnPick(i, new Aval(skill));
                        }
                        break;
                    case "NORMALGAMMA":
                        rslt = new Aval(Aval.DT_NEST, [arg]);
                        for (int i = 0; i < arg; i++) {
                            var skill = pDistInst.dist.Sample();
                            // NormalGamma draws are MeanPrecisionPair values, each stored as a
                            // two-element vector: mean, then precision.
                            rslt.UnPick(i, new Aval(new double[] { (double)skill.Mean, (double)skill.Precision }));
                        }
                        break;
                    // A distribution name outside these lists raises DomainError even though the
                    // instance itself exists.
                    default:
                        throw new DomainError($"⎕PDist: right argument: PDistName {pDistInst.pDistName} not recognized");
                }
                rslt.IpDemote();
                return rslt;
            case "SELF":
                // The dictionary check succeeds here because the instance was found above, so this
                // returns the instance's own name.
                return Aval.MakeChars(dictPDistInstances.ContainsKey(instanceName) ? instanceName : "");
            // Unknown instance actions raise DomainError. Object actions such as COUNT can reach
            // here only as unknown names, since the mode is chosen by isObjectAction.
            default:
                throw new DomainError($"⎕PDist: Instance action {action} unknown");
        }
    }
}
