// 本副本的预编译序列化器只留下了部分类型的 Read/Write。其余类型在这里按 002 模型上的
// ProtoMember 特性（字段号、数据格式）读写，线格式与预编译方法相同；嵌套消息经本模型的
// Serialize/Deserialize 分派，有预编译方法的类型仍走预编译方法。
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Com.Dorvilio
{
    public sealed partial class ProtobufSerializer
    {
        /// <summary>
        /// Describes one property that carries a ProtoMember attribute; GetProtoFields builds these
        /// once per message type, and both the reflection-based Write and Read paths share them.
        /// </summary>
        private sealed class ProtoField
        {
            /// <summary>
            /// Protobuf field number from the attribute; Write emits fields in ascending Tag order
            /// and Read matches incoming headers against it.
            /// </summary>
            public int Tag;
            /// <summary>
            /// Only ScalarWireType looks at this, and only for int, bool and enum values; float and
            /// double are always fixed-width whatever the format says.
            /// </summary>
            public DataFormat Format;
            public PropertyInfo Property;
            /// <summary>
            /// True for repeated fields, where the property type implements IList and is not
            /// byte[]; a byte[] is written as a single bytes field.
            /// </summary>
            public bool IsList;
            /// <summary>字段值的类型，列表时为元素类型</summary>
            public Type ValueType;
        }

        /// <summary>
        /// Cache of field descriptions per message type, so reflection over properties and
        /// attributes runs once per type; if the factory runs twice under contention, it just
        /// builds an equal array.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ProtoField[]> protoFields = new ConcurrentDictionary<Type, ProtoField[]>();

        /// <summary>
        /// Collects the public instance properties that carry ProtoMemberAttribute, ignores the
        /// rest, and sorts them by Tag so writes come out in field-number order.
        /// </summary>
        private static ProtoField[] GetProtoFields(Type type)
        {
            return protoFields.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => new { Property = p, Member = p.GetCustomAttribute<ProtoMemberAttribute>() })
                .Where(x => x.Member != null)
                .Select(x =>
                {
                    // byte[] also implements IList, so it is excluded here to stay a
                    // length-delimited bytes field; for lists the element type is the first
                    // generic argument, so a list property needs a generic type such as List<T>.
                    bool isList = x.Property.PropertyType != typeof(byte[]) && typeof(IList).IsAssignableFrom(x.Property.PropertyType);
                    return new ProtoField
                    {
                        Tag = x.Member.Tag,
                        Format = x.Member.DataFormat,
                        Property = x.Property,
                        IsList = isList,
                        ValueType = isList ? x.Property.PropertyType.GetGenericArguments()[0] : x.Property.PropertyType
                    };
                })
                .OrderBy(f => f.Tag)
                .ToArray());
        }

        // 预编译部分中已有方法体、只缺类型化入口的几种消息
        private static void Write(DtoMail value, ProtoWriter dest) { Write0_DtoMail(value, dest); }
        /// <summary>
        /// When the static type is one of these messages, C# overload resolution picks these
        /// exact-type overloads over the generic Write&lt;T&gt; and Read&lt;T&gt;, so those
        /// messages keep the precompiled wire code; the Read0_ methods return object, hence the
        /// casts.
        /// </summary>
        private static void Write(DtoMcBillboard value, ProtoWriter dest) { Write0_DtoMcBillboard(value, dest); }
        private static void Write(DtoMcGrowUpInfo value, ProtoWriter dest) { Write0_DtoMcGrowUpInfo(value, dest); }
        private static void Write(DtoMcInfo value, ProtoWriter dest) { Write0_DtoMcInfo(value, dest); }
        private static DtoMail Read(DtoMail value, ProtoReader source) { return (DtoMail)Read0_DtoMail(value, source); }
        private static DtoMcBillboard Read(DtoMcBillboard value, ProtoReader source) { return (DtoMcBillboard)Read0_DtoMcBillboard(value, source); }
        private static DtoMcGrowUpInfo Read(DtoMcGrowUpInfo value, ProtoReader source) { return (DtoMcGrowUpInfo)Read0_DtoMcGrowUpInfo(value, source); }
        private static DtoLoopUpdateRquest Read(DtoLoopUpdateRquest value, ProtoReader source) { return (DtoLoopUpdateRquest)Read0_DtoLoopUpdateRquest(value, source); }

        /// <summary>
        /// 写出没有预编译方法的消息（或作为根对象的枚举，按字段 1 写）
        /// </summary>
        private static void Write<T>(T value, ProtoWriter dest)
        {
            // An enum at the root has no properties to reflect on, so it is framed as field 1 with
            // a varint, the shape Read<T> expects; for example, enum value 3 becomes header (1,
            // Variant) followed by 3.
            if (typeof(T).IsEnum)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(Convert.ToInt32(value), dest);
                return;
            }
            foreach (ProtoField field in GetProtoFields(typeof(T)))
            {
                object member = field.Property.GetValue(value);
                // Only reference-typed values can be null here, so null strings, byte arrays,
                // lists and messages emit nothing; boxed ints, bools and floats are always
                // written, zero included.
                if (member == null)
                {
                    continue;
                }
                if (field.IsList)
                {
                    // Each list element gets its own header, which is the unpacked form; Read<T>
                    // accepts both this and the packed form.
                    foreach (object item in (IList)member)
                    {
                        WriteField(field, item, dest);
                    }
                }
                else
                {
                    WriteField(field, member, dest);
                }
            }
            // Unknown fields captured during Read<T> are written back after the known ones; the
            // cast requires every message handled here to implement IExtensible.
            ProtoWriter.AppendExtensionData((IExtensible)value, dest);
        }

        private static void WriteField(ProtoField field, object value, ProtoWriter dest)
        {
            Type type = field.ValueType;
            if (type == typeof(string) || type == typeof(byte[]))
            {
                ProtoWriter.WriteFieldHeader(field.Tag, WireType.String, dest);
                if (type == typeof(string))
                {
                    ProtoWriter.WriteString((string)value, dest);
                }
                else
                {
                    ProtoWriter.WriteBytes((byte[])value, dest);
                }
            }
            else if (type == typeof(int) || type == typeof(bool) || type == typeof(float) || type == typeof(double) || type.IsEnum)
            {
                // The header's wire type comes from ScalarWireType, so it matches the encoding the
                // reader will expect for this field.
                ProtoWriter.WriteFieldHeader(field.Tag, ScalarWireType(field), dest);
                if (type == typeof(bool))
                {
                    ProtoWriter.WriteBoolean((bool)value, dest);
                }
                else if (type == typeof(float))
                {
                    ProtoWriter.WriteSingle((float)value, dest);
                }
                else if (type == typeof(double))
                {
                    ProtoWriter.WriteDouble((double)value, dest);
                }
                else
                {
                    // Covers int and enum values; Convert.ToInt32 turns either boxed value into
                    // its numeric value.
                    ProtoWriter.WriteInt32(Convert.ToInt32(value), dest);
                }
            }
            else
            {
                // Any other type is treated as a nested message: it is length-delimited, and
                // knownTypes[type] supplies the key that WriteObject uses to serialize the
                // sub-message.
                ProtoWriter.WriteFieldHeader(field.Tag, WireType.String, dest);
                ProtoWriter.WriteObject(value, knownTypes[type], dest);
            }
        }

        /// <summary>
        /// WriteField uses this for the header and Read&lt;T&gt; uses it to check packed elements,
        /// so writer and reader agree; an int marked ZigZag gets SignedVariant, one marked
        /// FixedSize gets Fixed32, and the default gives Variant.
        /// </summary>
        private static WireType ScalarWireType(ProtoField field)
        {
            if (field.ValueType == typeof(float))
            {
                return WireType.Fixed32;
            }
            if (field.ValueType == typeof(double))
            {
                return WireType.Fixed64;
            }
            switch (field.Format)
            {
                case DataFormat.ZigZag:
                    return WireType.SignedVariant;
                case DataFormat.FixedSize:
                    return WireType.Fixed32;
                default:
                    return WireType.Variant;
            }
        }

        /// <summary>
        /// 读入没有预编译方法的消息（或作为根对象的枚举）
        /// </summary>
        private static T Read<T>(T value, ProtoReader source)
        {
            int header;
            // For an enum root only field 1 counts and other fields are skipped; if field 1
            // repeats, the last value is kept, and an empty message returns the passed-in value
            // unchanged.
            if (typeof(T).IsEnum)
            {
                while ((header = source.ReadFieldHeader()) > 0)
                {
                    if (header == 1)
                    {
                        value = (T)Enum.ToObject(typeof(T), source.ReadInt32());
                    }
                    else
                    {
                        source.SkipField();
                    }
                }
                return value;
            }
            // When a non-null instance is passed in, fields are merged into it instead of into a
            // new object.
            object obj = value;
            ProtoField[] fields = GetProtoFields(typeof(T));
            while ((header = source.ReadFieldHeader()) > 0)
            {
                // The instance is created lazily on the first header, which needs a public
                // parameterless constructor; NoteObject registers it with the reader right away.
                if (obj == null)
                {
                    obj = Activator.CreateInstance(typeof(T));
                    ProtoReader.NoteObject(obj, source);
                }
                ProtoField field = Array.Find(fields, f => f.Tag == header);
                if (field == null)
                {
                    // A field number with no matching property is kept as extension data on the
                    // object, so a later Write<T> sends it on unchanged.
                    source.AppendExtensionData((IExtensible)obj);
                }
                else if (!field.IsList)
                {
                    // The current value is passed in so that a nested message already present is
                    // merged into; a scalar sent twice keeps the last value.
                    field.Property.SetValue(obj, ReadField(field, field.Property.GetValue(obj), source));
                }
                else
                {
                    // Items are appended to an existing list; a missing list is created from the
                    // declared property type, so that type must be concrete with a parameterless
                    // constructor.
                    IList list = (IList)field.Property.GetValue(obj);
                    if (list == null)
                    {
                        list = (IList)Activator.CreateInstance(field.Property.PropertyType);
                        field.Property.SetValue(obj, list);
                    }
                    // A length-delimited header on a list of value types can only be a packed
                    // block; for example, packed ints [1, 2, 3] arrive as one field whose payload
                    // holds three varints, read by the loop below.
                    if (source.WireType == WireType.String && field.ValueType.IsValueType)
                    {
                        // packed 编码的标量列表
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ScalarWireType(field), source))
                        {
                            list.Add(ReadField(field, null, source));
                        }
                        ProtoReader.EndSubItem(token, source);
                    }
                    else
                    {
                        list.Add(ReadField(field, null, source));
                    }
                }
            }
            // A message with no fields still yields an instance when none was passed in.
            if (obj == null)
            {
                obj = Activator.CreateInstance(typeof(T));
                ProtoReader.NoteObject(obj, source);
            }
            return (T)obj;
        }

        private static object ReadField(ProtoField field, object current, ProtoReader source)
        {
            Type type = field.ValueType;
            if (type == typeof(string))
            {
                return source.ReadString();
            }
            if (type == typeof(byte[]))
            {
                return ProtoReader.AppendBytes(null, source);
            }
            if (type == typeof(bool))
            {
                return source.ReadBoolean();
            }
            if (type == typeof(float))
            {
                return source.ReadSingle();
            }
            if (type == typeof(double))
            {
                return source.ReadDouble();
            }
            if (type == typeof(int))
            {
                // ReadInt32 decodes according to the wire type of the current header, so varint,
                // zigzag and fixed32 values all read back without consulting DataFormat.
                return source.ReadInt32();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, source.ReadInt32());
            }
            // Passing the current value lets ReadObject merge into an existing nested message;
            // knownTypes[type] supplies the same key the writer used.
            return ProtoReader.ReadObject(current, knownTypes[type], source);
        }
    }
}
