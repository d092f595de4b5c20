/*
 * Models a message as header fields (vendor, version, flag, reserved byte, ID, length) plus a byte
 * body, with one subclass reading the body as raw bytes and another as big-endian UTF-16 text.
 * Both subclasses write the body through setBody, which copies the first len bytes of the caller's
 * array into a new array and sets length to len. Their setters catch any failure from encoding or
 * copying and fall back to length 0 with a null body. toRSCommandMessage copies any message's
 * header and body into a command message so the body can be read as text.
 */
using System;
using System.Text;

namespace TaldeDor {
    public partial class RSMessage {
        public const int HEADER_LENGTH = 16;

        public const int MESSAGE_BODY_MAX_LENGTH = 2147483647;

        public const int vendorID_bytes = 2;
        public const int versionNumber_bytes = 2;
        public const int messageFlag_bytes = 1;
        public const int reserved2_bytes = 1;
        public const int messageID_bytes = 2;
        public const int length_bytes = 4;

        public const short VENDOR_ID = 0;
        public const short VERSION_NUMBER = 1;

        private short vendorID;

        private short versionNumber;

        private byte messageFlag;

        private byte reserved2;

        private ushort messageID;

        private int length;

        private byte[] messageBody;

        public RSMessage() {
            this.vendorID = RSMessage.VENDOR_ID;
            this.versionNumber = RSMessage.VERSION_NUMBER;
            this.messageFlag = 0;
            this.reserved2 = 0;
            this.messageID = 0;
            this.length = 0;
            this.messageBody = null;
        }

        /// <summary>
        /// Copies exactly len bytes from b, so b must hold at least len bytes or indexing throws.
        /// len 0 leaves an empty array, not null as setBody would. The flag and reserved bytes keep
        /// their default of 0.
        /// </summary>
        public RSMessage(short vendor, short version, ushort msgid, int len, byte[] b) {
            this.vendorID = vendor;
            this.versionNumber = version;
            this.messageID = msgid;
            this.length = len;
            this.messageBody = new byte[this.length];
            for (var i = 0; i < this.length; i++) {
                this.messageBody[i] = b[i];
            }
        }

        public short getVendorID() {
            return vendorID;
        }

        public void setVendorID(short vendor) {
            this.vendorID = vendor;
        }

        public short getVersionNumber() {
            return versionNumber;
        }

        public void setVersionNumber(short version) {
            this.versionNumber = version;
        }

        public byte getMessageFlag() {
            return messageFlag;
        }

        public void setMessageFlag(byte res1) {
            this.messageFlag = res1;
        }

        public byte getReserved2() {
            return reserved2;
        }

        public void setReserved2(byte res2) {
            this.reserved2 = res2;
        }

        public ushort getMessageID() {
            return messageID;
        }

        public void setMessageID(ushort msgid) {
            this.messageID = msgid;
        }

        public int getLength() {
            return length;
        }

        /// <summary>
        /// Changes only the field and not the body. getMessage decodes this many bytes, so a length
        /// larger than the body makes it return null.
        /// </summary>
        public void setLength(int len) {
            this.length = len;
        }

        public byte[] getBody() {
            return messageBody;
        }

        /// <summary>
        /// Length is set before copying, so if b is shorter than len the exception leaves a partly
        /// filled array behind; the subclass setters catch this and reset. For len 3 and b =
        /// {1,2,3,4} the body becomes {1,2,3}. A len of zero or less leaves the body null.
        /// </summary>
        public void setBody(int len, byte[] b) {
            this.length = len;
            this.messageBody = null;
            if (this.length > 0) {
                this.messageBody = new byte[this.length];
                for (var i = 0; i < this.length; i++) {
                    this.messageBody[i] = b[i];
                }
            }
        }

        /// <summary>
        /// setBody copies the bytes, so the new message does not share this message's body array.
        /// </summary>
        public RSCommandMessage toRSCommandMessage() {
            var cmdMsg = new RSCommandMessage();
            cmdMsg.setVendorID(this.vendorID);
            cmdMsg.setVersionNumber(this.versionNumber);
            cmdMsg.setMessageFlag(this.messageFlag);
            cmdMsg.setReserved2(this.reserved2);
            cmdMsg.setMessageID(this.messageID);
            cmdMsg.setLength(this.getLength());
            cmdMsg.setBody(this.getLength(), this.getBody());
            return cmdMsg;
        }

        /// <summary>
        /// Tests the id argument against an inclusive range and ignores this message's own ID.
        /// </summary>
        public Boolean isCmdMessage(int id) {
            return id >= RSMessageID.cmd_start_id && id <= RSMessageID.cmd_end_id;
        }

        public Boolean isDataMessage(int id) {
            return id >= RSMessageID.data_start_id && id <= RSMessageID.data_end_id;
        }

        /// <summary>
        /// Header fields are left unchanged.
        /// </summary>
        public void Clear() {
            this.length = 0;
            this.messageBody = null;
        }
    }

    public class RSDataMessage : RSMessage {
        public RSDataMessage() {
        }

        /// <summary>
        /// b.Length is read before setData's try block, so a null b throws here instead of giving
        /// an empty body.
        /// </summary>
        public RSDataMessage(ushort msgid, byte[] b) {
            this.setMessageID(msgid);
            this.setData(b.Length, b);
        }

        public RSDataMessage(short vendor, short version, ushort msgid, byte[] b) {
            this.setVendorID(vendor);
            this.setVersionNumber(version);
            this.setMessageID(msgid);
            this.setData(b.Length, b);
        }

        public byte[] getData() {
            return this.getBody();
        }

        /// <summary>
        /// Any copy failure leaves the message empty rather than half-filled.
        /// </summary>
        public void setData(int len, byte[] b) {
            try {
                this.setBody(len, b);
            } catch (Exception ex) {
                this.setBody(0, null);
            }
        }
    }

    public class RSCommandMessage : RSMessage {
        public RSCommandMessage() {
        }

        public RSCommandMessage(ushort msgid, string msg) {
            this.setMessageID(msgid);
            this.setMessage(msg);
        }

        public RSCommandMessage(short vendor, short version, ushort msgid, string msg) {
            this.setVendorID(vendor);
            this.setVersionNumber(version);
            this.setMessageID(msgid);
            this.setMessage(msg);
        }

        /// <summary>
        /// Returns null for an empty body or a failed decode, never an empty string.
        /// </summary>
        public string getMessage() {
            String str = null;
            if (this.getLength() > 0) {
                try {
                    str = System.Text.Encoding.BigEndianUnicode.GetString(this.getBody(), 0, this.getLength());
                } catch (Exception ex) {
                }
            }
            return str;
        }

        /// <summary>
        /// Each char becomes two bytes, high byte first, so "Hi" gives 00 48 00 69 and length 4. A
        /// null msg makes GetBytes throw, which is caught and leaves the body empty. An empty
        /// string also gives a null body.
        /// </summary>
        public void setMessage(string msg) {
            try {
                var enc = System.Text.Encoding.BigEndianUnicode.GetBytes(msg);
                this.setBody(enc.Length, enc);
            } catch (Exception ex) {
                this.setBody(0, null);
            }
        }
    }
}
