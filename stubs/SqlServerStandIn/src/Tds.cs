// A stand-in for Microsoft SQL Server: reading and writing the TDS data types and tokens that SqlClient uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Reads a client message: little-endian numbers, UTF-16 text, typed RPC parameter values.
    /// </summary>
    public class TdsReader
    {
        // Day 0 of the datetime type.
        public static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        private readonly byte[] mData;
        private int mPosition;

        public TdsReader(byte[] data)
        {
            mData = data;
        }

        public int Remaining => mData.Length - mPosition;

        public byte Byte() => mData[mPosition++];

        public int UShort() => Byte() | (Byte() << 8);

        public int Int()
        {
            int value = BitConverter.ToInt32(mData, mPosition);
            mPosition += 4;
            return value;
        }

        public byte[] Bytes(int count)
        {
            byte[] value = new byte[count];
            Buffer.BlockCopy(mData, mPosition, value, 0, count);
            mPosition += count;
            return value;
        }

        public string UnicodeString(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

        /// <summary>
        /// Skips ALL_HEADERS (transaction descriptor and the like) at the start of a request.
        /// </summary>
        public void SkipAllHeaders()
        {
            int length = BitConverter.ToInt32(mData, mPosition);
            mPosition += length;
        }

        /// <summary>
        /// Reads TYPE_INFO and the value of an RPC parameter; null for NULL.
        /// </summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x30: return Byte();
                case 0x34: return (short)UShort();
                case 0x38: return Int();
                case 0x7F: return BitConverter.ToInt64(Bytes(8), 0);
                case 0x32: return Byte() != 0;
                case 0x3B: return BitConverter.ToSingle(Bytes(4), 0);
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3D: return DateTime8(Bytes(8));
                case 0x3C: return Money(Bytes(8));
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        Byte();
                        int length = Byte();
                        if (length == 0) return null;
                        byte[] value = Bytes(length);
                        switch (type)
                        {
                            case 0x26: return length == 1 ? value[0] : length == 2 ? BitConverter.ToInt16(value, 0) : length == 4 ? BitConverter.ToInt32(value, 0) : (object)BitConverter.ToInt64(value, 0);
                            case 0x68: return value[0] != 0;
                            case 0x6D: return length == 4 ? BitConverter.ToSingle(value, 0) : BitConverter.ToDouble(value, 0);
                            case 0x6E: return length == 4 ? BitConverter.ToInt32(value, 0) / 10000m : Money(value);
                            case 0x6F: return length == 4 ? BaseDate.AddDays(BitConverter.ToUInt16(value, 0)).AddMinutes(BitConverter.ToUInt16(value, 2)) : DateTime8(value);
                            default: return new Guid(value);
                        }
                    }
                case 0x6A: case 0x6C:
                    {
                        Byte();
                        Byte();
                        byte scale = Byte();
                        int length = Byte();
                        if (length == 0) return null;
                        bool positive = Byte() == 1;
                        byte[] magnitude = new byte[16];
                        Buffer.BlockCopy(Bytes(length - 1), 0, magnitude, 0, length - 1);
                        return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), !positive, scale);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int maxLength = UShort();
                        if (type != 0xA5 && type != 0xAD) Bytes(5);
                        byte[] value;
                        if (maxLength == 0xFFFF)
                        {
                            value = Plp();
                        }
                        else
                        {
                            int length = UShort();
                            value = length == 0xFFFF ? null : Bytes(length);
                        }
                        return Decode(type, value);
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        Int();
                        if (type != 0x22) Bytes(5);
                        int length = Int();
                        return Decode(type, length < 0 ? null : Bytes(length));
                    }
                default:
                    // Other parameter types, such as datetime2, date or table-valued parameters,
                    // end the session with InvalidDataException, while SQL Server accepts them.
                    throw new InvalidDataException("TDS parameter type 0x" + type.ToString("X2"));
            }
        }

        private static object Decode(byte type, byte[] value)
        {
            if (value == null) return null;
            switch (type)
            {
                case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(value);
                // Single-byte text is always read as Latin-1, and the collation bytes skipped
                // above are ignored, where SQL Server uses the collation's code page.
                case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(value);
                default: return value;
            }
        }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(Bytes(8), 0);
            if (total == ulong.MaxValue) return null;
            MemoryStream value = new MemoryStream();
            for (int chunk = Int(); chunk != 0; chunk = Int()) value.Write(Bytes(chunk), 0, chunk);
            return value.ToArray();
        }

        private static DateTime DateTime8(byte[] value)
        {
            int days = BitConverter.ToInt32(value, 0);
            uint ticks = BitConverter.ToUInt32(value, 4);
            return BaseDate.AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
        }

        private static decimal Money(byte[] value)
        {
            long units = ((long)BitConverter.ToInt32(value, 0) << 32) | BitConverter.ToUInt32(value, 4);
            return units / 10000m;
        }
    }

    /// <summary>
    /// Writes a server token stream.
    /// </summary>
    public class TdsWriter
    {
        // The server's collation, Latin1_General_CI_AS.
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream mStream = new MemoryStream();

        public byte[] ToArray() => mStream.ToArray();

        public void Byte(byte value) => mStream.WriteByte(value);

        public void Bytes(byte[] value) => mStream.Write(value, 0, value.Length);

        public void UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));

        public void UShortBE(int value)
        {
            Byte((byte)(value >> 8));
            Byte((byte)value);
        }

        public void Int(int value) => Bytes(BitConverter.GetBytes(value));

        public void Unicode(string value) => Bytes(Encoding.Unicode.GetBytes(value));

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(3 + 2 * (newValue.Length + oldValue.Length));
            Byte(type);
            Byte((byte)newValue.Length);
            Unicode(newValue);
            Byte((byte)oldValue.Length);
            Unicode(oldValue);
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte((byte)newValue.Length);
            Bytes(newValue);
            Byte((byte)oldValue.Length);
            Bytes(oldValue);
        }

        /// <summary>
        /// DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF) with status, current command and row count.
        /// </summary>
        public void Done(byte token, int status, int command, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Bytes(BitConverter.GetBytes(rows));
        }

        public void ReturnStatus(int value)
        {
            Byte(0x79);
            Int(value);
        }

        public void Error(int number, string message)
        {
            const string server = "StandIn";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            Int(number);
            Byte(1);
            Byte(16);
            UShort(message.Length);
            Unicode(message);
            Byte((byte)server.Length);
            Unicode(server);
            Byte(0);
            Int(1);
        }
    }

    /// <summary>
    /// The TDS type of a result column, from the declared SQLite column type or, for an expression, from its values.
    /// </summary>
    public class ColumnType
    {
        private static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd" };
        private enum Kind { Int, SmallInt, Bit, Text, DateTime, Money, Real, Float, Decimal, Binary }
        private Kind mKind;
        private byte mScale;
        // An integer column with a value beyond int: sent as bigint.
        private bool mBig;

        public static ColumnType From(string declared, List<object[]> rows, int column)
        {
            ColumnType type = new ColumnType();
            string name = declared ?? "";
            string lower = name.ToLowerInvariant();
            bool isDeclared = name != "INTEGER" && name != "REAL" && name != "TEXT" && name != "BLOB" && name.Length > 0;
            // A tinyint column is sent as a 4-byte int here, unlike SQL Server, which sends a
            // 1-byte tinyint.
            if (isDeclared && (lower == "int" || lower == "integer" || lower == "tinyint")) type.mKind = Kind.Int;
            else if (isDeclared && lower == "smallint") type.mKind = Kind.SmallInt;
            else if (isDeclared && lower == "bit") type.mKind = Kind.Bit;
            else if (isDeclared && (lower.StartsWith("datetime") || lower == "date")) type.mKind = Kind.DateTime;
            else if (isDeclared && (lower == "money" || lower == "smallmoney")) type.mKind = Kind.Money;
            else if (isDeclared && lower == "real") type.mKind = Kind.Real;
            else if (isDeclared && lower.StartsWith("float")) type.mKind = Kind.Float;
            else if (isDeclared && (lower.StartsWith("decimal") || lower.StartsWith("numeric")))
            {
                type.mKind = Kind.Decimal;
                int comma = lower.IndexOf(',');
                type.mScale = comma < 0 ? (byte)0 : byte.Parse(lower.Substring(comma + 1).TrimEnd(')', ' '));
            }
            else if (isDeclared && (lower.Contains("char") || lower.Contains("text"))) type.mKind = Kind.Text;
            else if (isDeclared && (lower.Contains("binary") || lower == "image")) type.mKind = Kind.Binary;
            else
            {
                // An expression: typed from its values.
                type.mKind = Kind.Text;
                foreach (object[] row in rows)
                {
                    object value = row[column];
                    if (value is long) type.mKind = Kind.Int;
                    else if (value is double) type.mKind = Kind.Float;
                    else if (value is byte[]) type.mKind = Kind.Binary;
                    if (value != null && !(value is DBNull)) break;
                }
            }
            if (type.mKind == Kind.Int)
            {
                foreach (object[] row in rows)
                {
                    if (row[column] is long l && (l > int.MaxValue || l < int.MinValue)) type.mBig = true;
                }
            }
            return type;
        }

        public void WriteTypeInfo(TdsWriter writer)
        {
            switch (mKind)
            {
                case Kind.Int: writer.Byte(0x26); writer.Byte(mBig ? (byte)8 : (byte)4); break;
                case Kind.SmallInt: writer.Byte(0x26); writer.Byte(2); break;
                case Kind.Bit: writer.Byte(0x68); writer.Byte(1); break;
                // A date column is also sent as datetime here, where SQL Server sends its date
                // type.
                case Kind.DateTime: writer.Byte(0x6F); writer.Byte(8); break;
                // A smallmoney column is sent as 8-byte money here, while SQL Server uses the
                // 4-byte form.
                case Kind.Money: writer.Byte(0x6E); writer.Byte(8); break;
                case Kind.Real: writer.Byte(0x6D); writer.Byte(4); break;
                case Kind.Float: writer.Byte(0x6D); writer.Byte(8); break;
                // Precision is always sent as 38, not the declared precision SQL Server reports.
                case Kind.Decimal: writer.Byte(0x6A); writer.Byte(17); writer.Byte(38); writer.Byte(mScale); break;
                // Binary and text columns always go out as varbinary(max) and nvarchar(max), char
                // and varchar included, with no declared length, unlike SQL Server, which reports
                // each column's own type and length.
                case Kind.Binary: writer.Byte(0xA5); writer.UShort(0xFFFF); break;
                default: writer.Byte(0xE7); writer.UShort(0xFFFF); writer.Bytes(TdsWriter.Collation); break;
            }
        }

        public void WriteValue(TdsWriter writer, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (mKind)
            {
                case Kind.Int:
                case Kind.SmallInt:
                case Kind.Bit:
                    {
                        int size = mKind == Kind.Bit ? 1 : mKind == Kind.SmallInt ? 2 : mBig ? 8 : 4;
                        if (isNull) { writer.Byte(0); return; }
                        writer.Byte((byte)size);
                        byte[] bytes = BitConverter.GetBytes(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                        writer.Bytes(bytes.AsSpan(0, size).ToArray());
                        return;
                    }
                case Kind.Real:
                    if (isNull) { writer.Byte(0); return; }
                    writer.Byte(4);
                    writer.Bytes(BitConverter.GetBytes(Convert.ToSingle(value, CultureInfo.InvariantCulture)));
                    return;
                case Kind.Float:
                    if (isNull) { writer.Byte(0); return; }
                    writer.Byte(8);
                    writer.Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                    return;
                case Kind.Money:
                    {
                        if (isNull) { writer.Byte(0); return; }
                        long units = (long)Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture) * 10000m);
                        writer.Byte(8);
                        writer.Int((int)(units >> 32));
                        writer.Int((int)(uint)units);
                        return;
                    }
                case Kind.Decimal:
                    {
                        if (isNull) { writer.Byte(0); return; }
                        decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                        decimal units = decimal.Truncate(Math.Round(number, mScale) * (decimal)Math.Pow(10, mScale));
                        int[] bits = decimal.GetBits(Math.Abs(units));
                        writer.Byte(17);
                        writer.Byte((byte)(units < 0 ? 0 : 1));
                        writer.Int(bits[0]);
                        writer.Int(bits[1]);
                        writer.Int(bits[2]);
                        writer.Int(0);
                        return;
                    }
                case Kind.DateTime:
                    {
                        if (isNull) { writer.Byte(0); return; }
                        DateTime date = value is string s
                            ? DateTime.ParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None)
                            : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                        writer.Byte(8);
                        writer.Int((date.Date - TdsReader.BaseDate).Days);
                        writer.Int((int)Math.Round((date - date.Date).Ticks / (TimeSpan.TicksPerSecond / 300.0)));
                        return;
                    }
                default:
                    {
                        if (isNull) { writer.Bytes(BitConverter.GetBytes(ulong.MaxValue)); return; }
                        byte[] bytes = value is byte[] b ? b : Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                        writer.Bytes(BitConverter.GetBytes((ulong)bytes.Length));
                        if (bytes.Length > 0)
                        {
                            writer.Int(bytes.Length);
                            writer.Bytes(bytes);
                        }
                        writer.Int(0);
                        return;
                    }
            }
        }
    }
}
