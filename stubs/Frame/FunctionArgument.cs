// Part of the frame stand-in: the DTM runtime's parameter argument. It keeps the value as text;
// IntValue and DoubleValue read and write that text in the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IKS.DTM.PrivateFunctions;

namespace Frame
{
    public class FunctionArgument : IFunctionArgument
    {
        public FunctionArgument(string id, string value, TParameterFlags parameterFlags)
        {
            ID = id;
            Value = value;
            ParameterFlags = parameterFlags;
        }

        public string ID { get; private set; }
        public string Value { get; set; }
        public TParameterFlags ParameterFlags { get; private set; }
        public TTreeItemFlags TreeItemFlags { get; set; }

        public int IntValue
        {
            get { return int.Parse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture); }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public double DoubleValue
        {
            get { return double.Parse(Value, NumberStyles.Float, CultureInfo.InvariantCulture); }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// One argument per word: "value", "ID=value", and a leading "#" marks an indexed
        /// parameter ("#value" or "#ID=value").
        /// </summary>
        public static FunctionArgument[] Parse(IEnumerable<string> words)
        {
            return words.Select(word =>
            {
                TParameterFlags flags = 0;
                if (word.StartsWith("#"))
                {
                    flags = TParameterFlags.pfIsIndexed;
                    word = word.Substring(1);
                }
                int equals = word.IndexOf('=');
                return equals < 0
                    ? new FunctionArgument("", word, flags)
                    : new FunctionArgument(word.Substring(0, equals), word.Substring(equals + 1), flags);
            }).ToArray();
        }

        public static void Print(IFunctionArgument[] args, TextWriter output)
        {
            for (int index = 0; index < args.Length; index++)
            {
                output.WriteLine("[{0}] ID={1} Value={2} TreeItemFlags={3}", index, args[index].ID, args[index].Value, args[index].TreeItemFlags);
            }
        }
    }
}
