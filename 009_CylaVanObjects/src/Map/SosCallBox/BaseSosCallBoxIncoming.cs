/*
 * Turns comma-separated text from an SOS call box into the matching incoming message object. Parse
 * splits the text into type, subtype and payload, and hands the payload to the concrete class,
 * whose parse override fills its fields during construction. One Create path stores the result
 * through a caller-supplied callback that returns the new ID. The other rebuilds the text from a
 * database row and keeps that row's ID.
 */
using BelneLin.Common;
using System;

namespace CylaVan.Objects.Map.SosCallBox
{
    public abstract class BaseSosCallBoxIncoming : BaseSosCallBox
    {
        protected BaseSosCallBoxIncoming(System.IO.BinaryReader reader) : base(reader) { }
        /// <summary>
        /// The payload is parsed inside the base constructor chain, before the subclass constructor
        /// body runs, so that body must not reassign parsed fields. Field initializers run earlier
        /// and do not overwrite them.
        /// </summary>
        protected BaseSosCallBoxIncoming(string boxNumber, string data) : this(boxNumber)
        {
            this.parse(data);
        }

        protected BaseSosCallBoxIncoming(string boxNumber) : base(boxNumber) { }

        public static BaseSosCallBox Create(string boxNumber, string text, Func<string, string, string, string, bool, int> saveInDb)
        {
            bool isProcessed;
            string data;

            var cmd = Parse(boxNumber, text, out isProcessed, out data);
            // The callback receives the box number, type, subtype, payload and processed flag, and
            // its return value becomes the ID.
            cmd.ID = saveInDb.Invoke(boxNumber, cmd.CommandType, cmd.CommandSubType, data, isProcessed);
            return cmd;
        }

        public static BaseSosCallBox Create(System.Data.Common.DbDataReader reader)
        {
            var id = (int)reader["id"];
            var boxNumber = (string)reader["box_number"];

            var type = (string)reader["command_type"];
            var subtype = (string)reader["command_subtype"];
            var data = (string)reader["data"];

            // Rejoins the columns into the same comma format the device text uses, so both paths
            // share Parse.
            var text = $"{type},{subtype},{data}";

            // The processed flag and payload outputs are not needed here, because the ID comes
            // from the row.
            var cmd = Parse(boxNumber, text, out bool isProcessed, out string d);
            cmd.ID = id;
            return cmd;
        }

        private static BaseSosCallBox Parse(string boxNumber, string text, out bool isProcessed, out string data)
        {
            // The split yields at most three parts, so commas in the payload stay in it:
            // "INFO,PW,a,b" gives "INFO", "PW" and "a,b". Fewer than three non-empty parts throws
            // ArgumentException.
            var pars = text.Split(new[] { ',' }, 3, StringSplitOptions.RemoveEmptyEntries);
            BaseSosCallBox cmd = null;
            // Only ALRM and SOS messages are marked unprocessed; every other accepted type counts
            // as processed.
            isProcessed = true;

            if (pars.Length == 3)
            {
                data = pars[2];
                switch (pars[0])
                {
                    case "INFO":
                        switch (pars[1])
                        {
                            case "MN": cmd = new InfoMn(boxNumber, pars[2]); break;
                            case "PW": cmd = new InfoPw(boxNumber, pars[2]); break;
                            case "ST": cmd = new InfoSt(boxNumber, pars[2]); break;
                            case "SY": cmd = new InfoSy(boxNumber, pars[2]); break;
                            case "USLI": cmd = new InfoUsli(boxNumber, pars[2]); break;
                            case "USLO": cmd = new InfoUslo(boxNumber, pars[2]); break;
                            default: throw new NotSupportedException("INFO Subtype doesn't supported: " + pars[1]);
                        }
                        break;
                    case "ALRM":
                        // For ALRM and ERROR, the subtype part is passed to the constructor rather
                        // than used to choose a class.
                        cmd = new AlarmIncoming(boxNumber, pars[1], data);
                        isProcessed = false;
                        break;
                    case "SOS":
                        cmd = new SosIncoming(boxNumber, data);
                        isProcessed = false;
                        break;
                    case "ERROR":
                        cmd = new ErrorIncoming(boxNumber, pars[1], pars[2]);
                        break;
                    case "CONF":
                        switch (pars[1])
                        {
                            case "RTC": cmd = new ConfRtc(boxNumber, pars[2]); break;
                            case "INFO": cmd = new ConfInfo(boxNumber, pars[2]); break;
                            case "SMSI": cmd = new ConfSmsi(boxNumber, pars[2]); break;
                            case "CALL": cmd = new ConfCall(boxNumber, pars[2]); break;
                            case "SMSO": cmd = new ConfSmso(boxNumber, pars[2]); break;
                            case "USER": cmd = new ConfUser(boxNumber, pars[2]); break;
                            case "MNT": cmd = new ConfMnt(boxNumber, pars[2]); break;
                            default: throw new NotSupportedException("CONF Subtype doesn't supported: " + pars[1]);
                        }
                        break;
                    default: throw new NotSupportedException("Type doesn't supported: " + pars[0]);
                }
            }
            else
            {
                throw new ArgumentException("Malformed body");
            }

            return cmd;
        }

        private static string ToBase64String(string s)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(s));
        }

        protected abstract void parse(string text);

        public override ObjectType ObjectType => ObjectType.SOS;

        public override bool IsOutgoing => false;

        public override string ToString()
        {
            return $"{BoxNumber} {Date} {this.CommandType} {this.CommandSubType}";
        }
    }
}
