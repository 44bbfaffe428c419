using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Fta.Errors
{
    /// <summary>
    /// Describes one status code with texts and flags read from TORBETOR_Status.xml; only ExtraInfo
    /// can change after construction.
    /// </summary>
    public class TorbetorStatus
    {
        /// <summary>
        /// The result keeps the code and flags of the first non-OK status; the code of newStatus is
        /// dropped and only its ExtraInfo is appended. For example, combining code 4020 with "a"
        /// and code 5010 with "b" gives code 4020 with "a b".
        /// </summary>
        public static TorbetorStatus Combine(TorbetorStatus currentStatus, TorbetorStatus newStatus)
        {
            if (newStatus == null)
            {
                throw new ArgumentNullException();
            }

            // no current status or not an error
            if ((currentStatus == null) || (currentStatus.InternalCode == Torbetor.XStatusCode.OK))
            {
                // A copy is made so callers never share and mutate the instance they passed in;
                // flags and texts are reloaded from the file.
                return new TorbetorStatus(newStatus.InternalCode, newStatus.ExtraInfo);
            }
            // combine current status and new status
            var combinedStatus = new TorbetorStatus(currentStatus.InternalCode, currentStatus.ExtraInfo);
            combinedStatus.AppendToExtraInfo(newStatus.ExtraInfo);
            return combinedStatus;
        }

        /// <summary>
        /// Initializes a new instance of the TorbetorStatus class.
        /// </summary>
        /// <param name="internalCode">The error code.</param>
        public TorbetorStatus(Torbetor.XStatusCode internalCode)
        {
            GetStatusFromFile(internalCode);
            ExtraInfo = "";
        }

        public TorbetorStatus(Torbetor.XStatusCode internalCode, string message)
        {
            GetStatusFromFile(internalCode);
            ExtraInfo = message;
        }

        /// <summary>
        /// Gets the internal code.
        /// </summary>
        /// <value>The internal code.</value>
        public Torbetor.XStatusCode InternalCode { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TorbetorStatus"/> is retryable.
        /// </summary>
        /// <value><c>true</c> if retryable; otherwise, <c>false</c>.</value>
        public bool Retryable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TorbetorStatus"/> is media related.
        /// </summary>
        /// <value><c>true</c> if media related; otherwise, <c>false</c>.</value>
        public bool MediaRelated { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TorbetorStatus"/> is media usable.
        /// </summary>
        /// <value><c>true</c> if media usable; otherwise, <c>false</c>.</value>
        public bool MediaUsable { get; private set; }

        /// <summary>
        /// Gets the brief.
        /// </summary>
        /// <value>The brief.</value>
        public string Brief { get; private set; }

        /// <summary>
        /// Gets the long.
        /// </summary>
        /// <value>The long.</value>
        public string Long { get; private set; }

        /// <summary>
        /// Gets the tips.
        /// </summary>
        /// <value>The tips.</value>
        public string Tips { get; private set; }

        /// <summary>
        /// Gets the extra info.
        /// </summary>
        /// <value>The extra info.</value>
        public string ExtraInfo { get; private set; }

        /// <summary>
        /// Appends to extra info.
        /// </summary>
        /// <param name="info">The info to add.</param>
        public void AppendToExtraInfo(string info)
        {
            // if info is null or empty
            if (string.IsNullOrEmpty(info))
            {
                // Null or empty input leaves ExtraInfo unchanged and adds no separator.
                return;
            }

            // update info
            if (string.IsNullOrEmpty(ExtraInfo))
            {
                ExtraInfo = info;
            }
            else
            {
                // Parts are joined with one space, so "x" then "y" gives "x y".
                ExtraInfo += " " + info;
            }
        }

        /// <see cref="Object.ToString"/>
        public override string ToString()
        {
            // For example, code 4020 gives "Error File_FailedToOpenTargetFile : " followed by the
            // texts, because the enum prints by name, not by number.
            return "Error " + InternalCode + " : " + Brief + " - " + Long + " ; " + ExtraInfo;
        }

		private void GetStatusFromFile(Torbetor.XStatusCode internalCode)
        {
            var xmlDocument = new XmlDocument();
            // GetDirectoryName returns null for a root path, so the working-directory fallback is
            // used then; the XML file must sit beside this assembly.
            string localDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(TorbetorStatus)).Location) ?? ".\\";
			// The file is read again for every status built; there is no cache, so a missing or
			// malformed file makes every constructor throw.
			xmlDocument.Load(Path.Combine(localDir, "TORBETOR_Status.xml"));

            var nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
            // This URI must match the default namespace of the XML file exactly, or no node is
            // found and the constructor throws.
            nsmgr.AddNamespace("ns", "http://www.torbetor.tv/XMLSchema/Status/");
            // Only Status elements in this namespace whose internalCode attribute equals the
            // enum's integer value match, so renumbering an enum member breaks its lookup.
            XmlNodeList xmlNodes = xmlDocument.SelectNodes("/ns:StatusList/ns:Category/ns:Status[@internalCode=" + (int)internalCode + "]", nsmgr);
            if (xmlNodes == null)
            {
                throw new Exception("Invalid status or status value");
            }

            // If the file holds several Status elements with the same code, only the first in
            // document order is used.
            XmlNode xmlNode = xmlNodes.Item(0);
            if (xmlNode == null)
            {
                throw new Exception("Invalid status or status value");
            }

            InternalCode = internalCode;
            if (xmlNode.Attributes != null)
            {
                // Each of these three attributes must be present and be "true" or "false" in any
                // case; a missing one throws a NullReferenceException, any other text throws a
                // FormatException.
                Retryable = bool.Parse(xmlNode.Attributes["retryable"].Value);
                MediaUsable = bool.Parse(xmlNode.Attributes["mediaUsable"].Value);
                MediaRelated = bool.Parse(xmlNode.Attributes["mediaRelated"].Value);
            }

            // A missing Brief, Long or Tips element gives an empty string rather than null, so
            // ToString never prints "null" for these parts.
            XmlNode node = xmlNode.SelectSingleNode("ns:Brief", nsmgr);
            Brief = node != null ? node.InnerText : "";

            node = xmlNode.SelectSingleNode("ns:Long", nsmgr);
            Long = node != null ? node.InnerText : "";

            node = xmlNode.SelectSingleNode("ns:Tips", nsmgr);
            Tips = node != null ? node.InnerText : "";
        }
    }
}
