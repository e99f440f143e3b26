/*
 * Serializable stat bonus that pairs a stat key with an amount. The key sets its sort rank through
 * the shared dic table. It is also looked up as a language key when the bonus is shown as text.
 */
#pragma warning disable 0649
using System.Collections.Generic;

namespace Model {
    [System.Serializable]
    public class Property {
        public string name;
        public float value;

        /// <summary>
        /// Throws KeyNotFoundException when name is not one of the eight keys, so sorting a list
        /// that holds any other name fails.
        /// </summary>
        public int order {
            get {
                return dic[name];
            }
        }

        public static Dictionary<string, int> dic = new Dictionary<string, int>() {
                { "hp", 10 },
                { "atk", 2 },
                { "mag", 3 },
                { "def", 4 },
                { "res", 5 },
                { "acc", 6 },
                { "crt", 7 },
                { "eva", 8 }
            };

        public bool SameWith(Property p) {
            return name == p.name;
        }

        //Other Method
        public override string ToString() {
            return Language.GetString(name);
        }
        public string ToPopUpText() {
            // The format "+ 0.##" puts a literal plus and a space before the number: a value of
            // 2.5 shows as "+ 2.5".
            return string.Format("\n   {0} {1:+ 0.##}", this.ToString(), value);
        }
        public string ToDescription() {
            return string.Format("{0} + {1:0.##} ", this.ToString(), value);
        }
    }
}
