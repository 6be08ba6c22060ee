/*
 * Converts plain .NET values (strings, ArrayLists, string-keyed object dictionaries, bools and
 * numeric primitives) into JSONObject trees and back. encode prints the tree, and decode parses a
 * string. jsonObjectify recurses through lists and dictionaries and builds one node per value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CJSON
{
    public class JSONObjectExt
    {
        public JSONObjectExt()
        {
        }

        /// <summary>
        /// The whole value is converted before printing. A top-level value of an unsupported type
        /// gives null here, so the print call then throws.
        /// </summary>
        public static string encode(object o)
        {
            return jsonObjectify(o).print();
        }

        public static JSONObject decode(string encodedStr)
        {
            return new JSONObject(encodedStr);
        }

        public static JSONObject jsonObjectify(object o)
        {
            JSONObject ret = null;

            // A null value (a null entry of a list or dictionary) becomes a JSON null.
            if(o == null)
            {
                return new JSONObject(JSONObject.Type.NULL);
            }

            // Types are compared exactly. Subclasses, generic lists and dictionaries with other
            // value types match no branch and leave ret null, including when they are nested
            // inside a list or dictionary.
            Type type = o.GetType();

            if(type == typeof(string))
            {
                ret = new JSONObject();
                ret.type = JSONObject.Type.STRING;
                ret.str = (string)o;
            }
            else if(type == typeof(ArrayList))
            {
                ret = new JSONObject();
                ret.type = JSONObject.Type.ARRAY;
                foreach(object obj in (ArrayList)o)
                {
                    ret.Add(jsonObjectify(obj));
                }
            }
            else if(type == typeof(Dictionary<string, object>))
            {
                ret = new JSONObject();
                ret.type = JSONObject.Type.OBJECT;
                foreach(KeyValuePair<string, object> pair in (Dictionary<string, object>)o)
                {
                    ret.AddField(pair.Key, jsonObjectify(pair.Value));
                }
            }
            else if(type.IsPrimitive)
            {
                if(typeof(bool) == type)
                {
                    ret = new JSONObject();
                    ret.type = JSONObject.Type.BOOL;
                    ret.b = (bool)o;
                }
                else
                {
                    // Every primitive other than bool is widened to double, so an int 7 becomes
                    // the number 7.0.
                    double val = Convert.ToDouble(o);
                    ret = new JSONObject();
                    ret.type = JSONObject.Type.NUMBER;
                    ret.n = val;
                }
            }
        
            return ret;
        }
    }
}
