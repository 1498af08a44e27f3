// Stand-in for the Outlook host program (its interop assembly Microsoft.Office.Interop.Outlook),
// which cannot run here: no Outlook, no COM. It holds only the members zOutlookTools calls.
// Its stores, folders and contacts are read from the XML file that the environment variable
// OUTLOOK_DATA names, for example:
//   <Outlook>
//     <Store Name="Personal Folders">
//       <Folder Name="Contacts">
//         <Contact FullName="John Doe" MobileTelephoneNumber="+49 170 1" Email1Address="jd@example.org" />
//       </Folder>
//     </Store>
//   </Outlook>
// A Contact takes the attributes FullName, MobileTelephoneNumber, HomeTelephoneNumber,
// BusinessTelephoneNumber, BusinessFaxNumber, OtherTelephoneNumber and Email1Address.
// A <DistList Name="..."/> among the contacts is a distribution list, an item that is no contact.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
	/// <summary>The running Outlook; without OUTLOOK_DATA it cannot be started, as when Outlook is not installed.</summary>
	public class Application
	{
		private XElement m_oData;

		public Application()
		{
			string l_sFile = Environment.GetEnvironmentVariable("OUTLOOK_DATA");
			if (l_sFile == null || l_sFile == "")
				throw new InvalidOperationException("Outlook is not available: OUTLOOK_DATA names no data file.");
			m_oData = XElement.Load(l_sFile);
		}

		public NameSpace GetNamespace(string Type)
		{
			if (Type != "MAPI")
				throw new ArgumentException("Unknown namespace: " + Type);
			return new NameSpace(new Folders(m_oData.Elements("Store")));
		}
	}

	/// <summary>The MAPI namespace; its folders are the stores.</summary>
	public class NameSpace
	{
		internal NameSpace(Folders folders)
		{
			Folders = folders;
		}

		public Folders Folders { get; private set; }
	}

	/// <summary>The folders below a store or folder, found by name.</summary>
	public class Folders
	{
		private IEnumerable<XElement> m_oFolders;

		internal Folders(IEnumerable<XElement> folders)
		{
			m_oFolders = folders;
		}

		public MAPIFolder this[object Index]
		{
			get
			{
				foreach (XElement l_oFolder in m_oFolders)
					if ((string)l_oFolder.Attribute("Name") == (string)Index)
						return new MAPIFolder(l_oFolder);
				throw new ArgumentException("No such folder: " + Index);
			}
		}
	}

	public class MAPIFolder
	{
		private XElement m_oFolder;

		internal MAPIFolder(XElement folder)
		{
			m_oFolder = folder;
		}

		public Folders Folders
		{
			get { return new Folders(m_oFolder.Elements("Folder")); }
		}

		public Items Items
		{
			get { return new Items(m_oFolder.Elements().Where(e => e.Name == "Contact" || e.Name == "DistList")); }
		}
	}

	/// <summary>The items of a folder: contacts and distribution lists.</summary>
	public class Items : IEnumerable
	{
		private IEnumerable<XElement> m_oContacts;

		internal Items(IEnumerable<XElement> contacts)
		{
			m_oContacts = contacts;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (XElement l_oContact in m_oContacts)
				yield return l_oContact.Name == "DistList" ? (object)new DistListItem() : new ContactItem(l_oContact);
		}
	}

	/// <summary>A contact; a field that the data leaves out is null.</summary>
	public class ContactItem
	{
		private XElement m_oContact;

		internal ContactItem(XElement contact)
		{
			m_oContact = contact;
		}

		public string FullName { get { return (string)m_oContact.Attribute("FullName"); } }
		public string MobileTelephoneNumber { get { return (string)m_oContact.Attribute("MobileTelephoneNumber"); } }
		public string HomeTelephoneNumber { get { return (string)m_oContact.Attribute("HomeTelephoneNumber"); } }
		public string BusinessTelephoneNumber { get { return (string)m_oContact.Attribute("BusinessTelephoneNumber"); } }
		public string BusinessFaxNumber { get { return (string)m_oContact.Attribute("BusinessFaxNumber"); } }
		public string OtherTelephoneNumber { get { return (string)m_oContact.Attribute("OtherTelephoneNumber"); } }
		public string Email1Address { get { return (string)m_oContact.Attribute("Email1Address"); } }
	}

	/// <summary>A distribution list; only its type matters here.</summary>
	public class DistListItem
	{
	}
}
