// Stand-in for IBM's XMS .NET client: messages, their properties and the message selectors, kept
// in process memory.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace IBM.XMS
{
    internal class PropertyContext : IPropertyContext
    {
        internal Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public void SetStringProperty(string name, string value)
        {
            m_properties[name] = value;
        }

        public void SetIntProperty(string name, int value)
        {
            m_properties[name] = value;
        }

        public void SetBooleanProperty(string name, bool value)
        {
            m_properties[name] = value;
        }

        /// <summary>
        /// Null for a property that is not set.
        /// </summary>
        public string GetStringProperty(string name)
        {
            object value;
            m_properties.TryGetValue(name, out value);
            return value == null ? null : value.ToString();
        }

        public int GetIntProperty(string name)
        {
            object value;
            m_properties.TryGetValue(name, out value);
            return Convert.ToInt32(value);
        }
    }

    internal class Message : PropertyContext, IMessage
    {
        internal DateTime m_expiry = DateTime.MaxValue;

        public string JMSMessageID { get; internal set; }

        public string JMSCorrelationID { get; set; }

        public IDestination JMSReplyTo { get; set; }

        public DeliveryMode JMSDeliveryMode { get; set; }

        public int JMSPriority { get; internal set; }

        /// <summary>
        /// A send queues a copy and a receive hands out a copy, so the sender's object stays its
        /// own and a delivered message reads from its start.
        /// </summary>
        internal virtual Message Copy()
        {
            Message copy = (Message)MemberwiseClone();
            copy.m_properties = new Dictionary<string, object>(m_properties);
            return copy;
        }

        /// <summary>
        /// The value a selector compares: a header field or a property.
        /// </summary>
        internal object GetSelectorValue(string name)
        {
            if (name == "JMSCorrelationID") return JMSCorrelationID;
            if (name == "JMSMessageID") return JMSMessageID;
            object value;
            m_properties.TryGetValue(name, out value);
            return value is int ? (long)(int)value : value;
        }
    }

    internal class TextMessage : Message, ITextMessage
    {
        public string Text { get; internal set; }
    }

    internal class BytesMessage : Message, IBytesMessage
    {
        private List<byte> m_body = new List<byte>();
        private int m_position;

        public long BodyLength
        {
            get { return m_body.Count; }
        }

        public void WriteBytes(byte[] value)
        {
            m_body.AddRange(value);
        }

        public void WriteByte(byte value)
        {
            m_body.Add(value);
        }

        /// <summary>
        /// Fills the array from the read position on; the count read, or -1 at the end of the body.
        /// </summary>
        public int ReadBytes(byte[] array)
        {
            if (m_position == m_body.Count && array.Length > 0) return -1;
            int count = Math.Min(array.Length, m_body.Count - m_position);
            m_body.CopyTo(m_position, array, 0, count);
            m_position += count;
            return count;
        }

        public byte ReadByte()
        {
            if (m_position == m_body.Count) throw new MessageEOFException("The end of the message body was reached");
            return m_body[m_position++];
        }

        internal override Message Copy()
        {
            BytesMessage copy = (BytesMessage)base.Copy();
            copy.m_body = new List<byte>(m_body);
            copy.m_position = 0;
            return copy;
        }
    }

    /// <summary>
    /// A selector of "identifier = literal" terms joined by AND. A literal is a 'quoted' string
    /// ('' stands for one quote), an integer, TRUE or FALSE.
    /// </summary>
    internal class Selector
    {
        private static readonly Regex s_term = new Regex(
            @"\G\s*([A-Za-z_$][\w$]*)\s*=\s*(?:'((?:[^']|'')*)'|(-?\d+)|(TRUE|FALSE))\s*(?:(AND)\s|\z)",
            RegexOptions.IgnoreCase);

        private readonly List<KeyValuePair<string, object>> m_terms = new List<KeyValuePair<string, object>>();

        internal Selector(string text)
        {
            Match term = s_term.Match(text);
            for (; term.Success; term = s_term.Match(text, term.Index + term.Length))
            {
                object literal = term.Groups[2].Success ? term.Groups[2].Value.Replace("''", "'")
                    : term.Groups[3].Success ? long.Parse(term.Groups[3].Value)
                    : (object)bool.Parse(term.Groups[4].Value);
                m_terms.Add(new KeyValuePair<string, object>(term.Groups[1].Value, literal));
                if (!term.Groups[5].Success) return;
            }
            throw new XMSException("The message selector can't be read: " + text);
        }

        internal bool Matches(Message message)
        {
            foreach (KeyValuePair<string, object> term in m_terms)
            {
                if (!term.Value.Equals(message.GetSelectorValue(term.Key))) return false;
            }
            return true;
        }
    }
}
