// Stand-in for the game's server: one decoded request and the answer built for it (Dto_Complex helper).
using System;
using System.Collections.Generic;
using System.Globalization;
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Share_mc;

namespace GameServer
{
    internal sealed class Call
    {
        public readonly ServerState State;
        public readonly UserRecord User;
        public readonly Dto_Complex Req;
        public readonly Dto_Complex Resp = new Dto_Complex();
        public ushort Error = RyErrorCode.Common_Success.Value;
        /// <summary>登录成功时放进响应头 TEMPTOKEN 的新令牌</summary>
        public string NewToken;

        public Call(ServerState state, UserRecord user, Dto_Complex req)
        {
            State = state;
            User = user;
            Req = req ?? new Dto_Complex();
        }

        public T Body<T>() where T : class, new()
        {
            return Req.bodyMessage == null ? null : Req.GetMessage<T>();
        }

        public string Str(string key)
        {
            return Req.GetString(key);
        }

        public int Int(string key, int defaultValue = 0)
        {
            int value;
            string s = Req.GetString(key);
            return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool Bool(string key)
        {
            bool value;
            string s = Req.GetString(key);
            return s != null && bool.TryParse(s, out value) && value;
        }

        /// <summary>成功并附带一个 DTO（或根列表）作为 bodyMessage</summary>
        public void Ok(object body = null)
        {
            Error = RyErrorCode.Common_Success.Value;
            Resp.bodyMessage = body == null ? null : McProtobufSerializer.Serialize(body);
        }

        public void Fail(RyErrorCode code)
        {
            Error = code.Value;
        }

        public Call Pair(string key, object value)
        {
            string text = value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            Resp.AppendData(key, text);
            return this;
        }
    }

    internal static class ListFill
    {
        /// <summary>让只读列表属性能用集合初始值设定项整体填入：Prop = { items }</summary>
        public static void Add<T>(this List<T> list, IEnumerable<T> items)
        {
            list.AddRange(items);
        }
    }
}
