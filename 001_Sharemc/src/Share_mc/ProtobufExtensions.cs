/*
 * Extension methods that treat a Dto_Complex as a string-keyed store. AppendData writes a value
 * under a key, replacing the first pair with that key or adding a new one, and returns the same
 * object so calls can chain. The Get methods find the first pair with the key and convert its text
 * back, giving null when the key or the complex itself is missing. Floats, doubles and replaced
 * ints are written as invariant-culture text so the readers parse them the same way on any
 * machine. GetMessage decodes the object's bodyMessage bytes into a typed message.
 */
using System;
using System.Globalization;

namespace Share_mc
{
    public static class ProtobufExtensions
    {
        public static T GetMessage<T>(this Com.Dorvilio.Model.Dto_Complex complex) where T : class,new()
        {
            // A null bodyMessage yields null, since DeSerialize returns default for a null buffer.
            T t = McProtobufSerializer.DeSerialize<T>(complex.bodyMessage);

            return t;
        }


        public static Com.Dorvilio.Model.Dto_Complex AppendData(this Com.Dorvilio.Model.Dto_Complex complex, string key, string data)
        {
            // Find returns the first match only, so a duplicate key later in the list is never
            // updated or read by these methods.
            Com.Dorvilio.Model.Dto_Pair pair = complex.pairs.Find(r => r.key==key);

            if (pair != null)
            {
                pair.value = data;
            }
            else
            {
                pair = new Com.Dorvilio.Model.Dto_Pair()
                {
                    key = key,
                    value = data
                };
                complex.pairs.Add(pair);
            }

            return complex;
        }

        public static Com.Dorvilio.Model.Dto_Complex AppendData(this Com.Dorvilio.Model.Dto_Complex complex, string key, float data)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex.pairs.Find(r => r.key==key);

            if (pair != null)
            {
                // InvariantCulture keeps the decimal point a dot, e.g. 1.5f is stored as "1.5" on
                // every machine, matching the invariant parse in GetFloat.
                pair.value = data.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                pair = new Com.Dorvilio.Model.Dto_Pair()
                {
                    key = key,
                    value = data.ToString(CultureInfo.InvariantCulture)
                };
                complex.pairs.Add(pair);
            }

            return complex;
        }

        public static Com.Dorvilio.Model.Dto_Complex AppendData(this Com.Dorvilio.Model.Dto_Complex complex, string key, double data)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex.pairs.Find(r => r.key==key);

            if (pair != null)
            {
                pair.value = data.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                pair = new Com.Dorvilio.Model.Dto_Pair()
                {
                    key = key,
                    value = data.ToString(CultureInfo.InvariantCulture)
                };
                complex.pairs.Add(pair);
            }

            return complex;
        }

        /// <summary>
        /// 向dto增加数据
        /// </summary>
        /// <param name="complex"></param>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="isAdd">默认取代，否则增加</param>
        /// <returns></returns>
        public static Com.Dorvilio.Model.Dto_Complex AppendData(this Com.Dorvilio.Model.Dto_Complex complex, string key, int data, bool isAdd = false)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex.pairs.Find(r => r.key==key);

            if (pair != null)
            {
                if (isAdd)
                {
                    // Adds to the stored number: a stored "5" with data 3 becomes "8".
                    // Convert.ToInt32 reads a null stored value as 0 and throws FormatException on
                    // text that is not an integer.
                    int sum = Convert.ToInt32(pair.value) + data;
                    pair.value = sum.ToString();
                }
                else
                {
                    pair.value = data.ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // With no existing pair, isAdd has no effect and the value is stored as given.
                pair = new Com.Dorvilio.Model.Dto_Pair()
                {
                    key = key,
                    value = data.ToString(CultureInfo.InvariantCulture)
                };
                complex.pairs.Add(pair);
            }

            return complex;
        }
        

        public static int? GetInt(this Com.Dorvilio.Model.Dto_Complex complex, string key)
        {
            // The null-conditional makes a null complex give a null pair, so the method returns
            // null instead of throwing.
            Com.Dorvilio.Model.Dto_Pair pair = complex?.pairs.Find(r => r.key==key);
            if (pair == null)
                return null;
            
            // Convert.ToInt32 throws FormatException for text that is not an integer, e.g. a
            // stored "1.5".
            int result = Convert.ToInt32(pair.value);

            return result;
        }

        public static bool? GetBool(this Com.Dorvilio.Model.Dto_Complex complex, string key)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex?.pairs.Find(r => r.key==key);
            if (pair == null)
                return null;

            // Convert.ToBoolean accepts "True" or "false" in any letter case and returns false for
            // a null value; other text throws FormatException.
            bool result = Convert.ToBoolean(pair.value);

            return result;
        }

        public static float? GetFloat(this Com.Dorvilio.Model.Dto_Complex complex, string key)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex?.pairs.Find(r => r.key==key);
            if (pair == null)
                return null;

            //SystemConfig系统配置，配置表中float转string为“已0.”,convert方法解析时会报错，所以这里改为parse
            float result = Single.Parse(pair.value, CultureInfo.InvariantCulture);

            return result;
        }

        public static double? GetDouble(this Com.Dorvilio.Model.Dto_Complex complex, string key)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex?.pairs.Find(r => r.key==key);
            if (pair == null)
                return null;

            //Convert方法在double类型时 是按照当前机器进行转换的
            double result = Double.Parse(pair.value, CultureInfo.InvariantCulture);

            return result;
        }

        public static string GetString(this Com.Dorvilio.Model.Dto_Complex complex, string key)
        {
            Com.Dorvilio.Model.Dto_Pair pair = complex?.pairs.Find(r => r.key==key);
            // Returns null both when the key is missing and when the stored value is null, so
            // callers cannot tell these apart.
            return pair?.value;
        }

    }
}
