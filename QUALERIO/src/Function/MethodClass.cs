namespace QUALERIO.Function
{
    using System.Collections;
    using System.Collections.Generic;
    using static QUALERIO.Function.NativeMethods;

    /// <summary>
    /// An erase method: its name, description and the fixed sequence of overwrite passes. A pass is a
    /// byte pattern repeated over the data, or null for random data.
    /// </summary>
    public class TMethod
    {
        private static readonly byte[] Random = null;

        /// <summary>The 27 fixed patterns of Gutmann's method, passes 5 to 31.</summary>
        private static readonly byte[][] GutmannPatterns =
        {
            new byte[] { 0x55 }, new byte[] { 0xAA }, new byte[] { 0x92, 0x49, 0x24 }, new byte[] { 0x49, 0x24, 0x92 },
            new byte[] { 0x24, 0x92, 0x49 }, new byte[] { 0x00 }, new byte[] { 0x11 }, new byte[] { 0x22 }, new byte[] { 0x33 },
            new byte[] { 0x44 }, new byte[] { 0x55 }, new byte[] { 0x66 }, new byte[] { 0x77 }, new byte[] { 0x88 },
            new byte[] { 0x99 }, new byte[] { 0xAA }, new byte[] { 0xBB }, new byte[] { 0xCC }, new byte[] { 0xDD },
            new byte[] { 0xEE }, new byte[] { 0xFF }, new byte[] { 0x92, 0x49, 0x24 }, new byte[] { 0x49, 0x24, 0x92 },
            new byte[] { 0x24, 0x92, 0x49 }, new byte[] { 0x6D, 0xB6, 0xDB }, new byte[] { 0xB6, 0xDB, 0x6D }, new byte[] { 0xDB, 0x6D, 0xB6 }
        };

        public TMethod(ESafeEraseMethode method)
        {
            Method = method;
            Passes = GetPasses(method);
        }

        public ESafeEraseMethode Method { get; private set; }

        /// <summary>The overwrite passes in order; null entries are random data.</summary>
        internal IList<byte[]> Passes { get; private set; }

        public string Name
        {
            get { return Strings.ResourceManager.GetString("Method_" + Method, Strings.Culture); }
        }

        public string Description
        {
            get { return Strings.ResourceManager.GetString("MethodDescription_" + Method, Strings.Culture); }
        }

        public string Cycles
        {
            get { return string.Format(Strings.Culture, Strings.MethodCycles, Passes.Count); }
        }

        public int HelpId
        {
            get { return Constants.MethodHelpIds[Method]; }
        }

        private static IList<byte[]> GetPasses(ESafeEraseMethode method)
        {
            switch (method)
            {
                case ESafeEraseMethode.DoDNASOneRound:
                    // One round of zeros.
                    return new[] { new byte[] { 0x00 } };
                case ESafeEraseMethode.Ulffberg2Round:
                    // Two rounds: random data, then zeros.
                    return new[] { Random, new byte[] { 0x00 } };
                case ESafeEraseMethode.C2Soft:
                    return new[] { Random, new byte[] { 0x55 }, new byte[] { 0xAA }, Random };
                case ESafeEraseMethode.DoD:
                    // DoD 5220.22-M: a character, its complement, then random data.
                    return new[] { new byte[] { 0x00 }, new byte[] { 0xFF }, Random };
                case ESafeEraseMethode.Schneier:
                    // Schneier: ones, zeros, then five rounds of random data.
                    return new[] { new byte[] { 0xFF }, new byte[] { 0x00 }, Random, Random, Random, Random, Random };
                default:
                    // Gutmann: four random passes, the 27 patterns, four random passes.
                    var passes = new List<byte[]> { Random, Random, Random, Random };
                    passes.AddRange(GutmannPatterns);
                    passes.AddRange(new[] { Random, Random, Random, Random });
                    return passes;
            }
        }
    }

    /// <summary>An entry of the method combo box on the Options page.</summary>
    public class MethodClass
    {
        public string MethodDisplayname { get; set; }

        public ESafeEraseMethode MethodValuename { get; set; }

        /// <summary>Every method, in the slider's order.</summary>
        public static IList CreateDataSource()
        {
            var list = new List<MethodClass>();
            foreach (ESafeEraseMethode method in System.Enum.GetValues(typeof(ESafeEraseMethode)))
                list.Add(new MethodClass { MethodDisplayname = new TMethod(method).Name, MethodValuename = method });
            return list;
        }
    }
}
