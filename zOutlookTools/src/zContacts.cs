using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace zOutlookTools
{
	/// <summary>
	/// Description résumée de zContacts.
	/// </summary>
	public class zContacts
    {
        #region Constructors

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        /// <param name="pi_sFolderPath">Chemin Outlook du répertoire contenant les contacts</param>
		public zContacts(string pi_sFolderPath)
		{
			string[] l_sPath;
			// The path must be "Store\Folder" with exactly one backslash, e.g. "Personal
			// Folders\Contacts"; any other shape leaves store and folder null, and GetContacts
			// then fails inside its try, adds no rows and returns null.
			l_sPath = pi_sFolderPath.Split('\\');
			if (l_sPath.Length==2)
			{
				m_sStore = l_sPath[0].Trim();
				m_sFolder = l_sPath[1].Trim();
			}
		}

		#endregion

		#region Méthodes Publiques 
		/// <summary>
		/// Récupération des contacts du dossier transmis à l'initialisation de la classe
		/// </summary>
		/// <param name="pio_oDTDest">Datatable de contacts qui va contenir les contacts récupérés</param>
		/// <returns>Contenu XML du DataSet de la table de contacts, null si la lecture a échoué</returns>
        public string GetContacts(ref System.Data.DataTable pio_oDTDest)
        {
            Outlook.Application l_oOLApp = new Outlook.Application();

		    Outlook.NameSpace l_oMAPI = null;
		    Outlook.Items l_oItems = null;

            if (l_oOLApp != null)
		    {
			    // The namespace name defaults to "MAPI" and can be changed through Namespace
			    // before calling.
			    l_oMAPI = l_oOLApp.GetNamespace(m_sNameSpace);
			    if (l_oMAPI != null)
			    {
                    System.Data.DataRow l_oDataRow = null;
                    string l_sName = null;
                    try
                    {
                        // Only one level below the store is reached; a nested folder cannot be
                        // named by the constructor's path.
                        l_oItems = l_oMAPI.Folders[m_sStore].Folders[m_sFolder].Items;
                        // A distribution list or other non-contact item in the folder is passed over.
                        foreach(object l_oEntry in l_oItems)
                        {
                            Outlook.ContactItem l_oItem = l_oEntry as Outlook.ContactItem;
                            if (l_oItem == null)
                                continue;
                            // One contact gives up to six rows, one for each non-empty field, all
                            // with the same name; a contact with no number or e-mail adds none.
                            l_sName = l_oItem.FullName;
                            
                            if (l_oItem.MobileTelephoneNumber !=null && l_oItem.MobileTelephoneNumber !="")
                            {
                                // The destination table must already have columns named by
                                // NameField, NumberField and TypeField, or the assignment throws,
                                // reading stops and null is returned.
                                l_oDataRow = pio_oDTDest.NewRow();
                                l_oDataRow[m_sNameField] = l_sName;
                                l_oDataRow[m_sNumberField] = l_oItem.MobileTelephoneNumber;
                                // Type codes are /M mobile, /H home, /W work, /F fax, /O other and
                                // /@ e-mail; the consuming tool relies on these exact strings.
                                l_oDataRow[m_sTypeField] = "/M";
                                pio_oDTDest.Rows.Add(l_oDataRow);
                            }
                            if (l_oItem.HomeTelephoneNumber!=null && l_oItem.HomeTelephoneNumber != "")
                            {
                                l_oDataRow = pio_oDTDest.NewRow();
                                l_oDataRow[m_sNameField] = l_sName;
                                l_oDataRow[m_sNumberField] = l_oItem.HomeTelephoneNumber;
                                l_oDataRow[m_sTypeField] = "/H";
                                pio_oDTDest.Rows.Add(l_oDataRow);
                            }
                            if (l_oItem.BusinessTelephoneNumber!=null && l_oItem.BusinessTelephoneNumber != "")
                            {
                                l_oDataRow = pio_oDTDest.NewRow();
                                l_oDataRow[m_sNameField] = l_sName;
                                l_oDataRow[m_sNumberField] = l_oItem.BusinessTelephoneNumber;
                                l_oDataRow[m_sTypeField] = "/W";
                                pio_oDTDest.Rows.Add(l_oDataRow);
                            }
                            if (l_oItem.BusinessFaxNumber!=null && l_oItem.BusinessFaxNumber != "")
                            {
                                l_oDataRow = pio_oDTDest.NewRow();
                                l_oDataRow[m_sNameField] = l_sName;
                                l_oDataRow[m_sNumberField] = l_oItem.BusinessFaxNumber;
                                l_oDataRow[m_sTypeField] = "/F";
                                pio_oDTDest.Rows.Add(l_oDataRow);
                            }
                            if (l_oItem.OtherTelephoneNumber!=null && l_oItem.OtherTelephoneNumber != "")
                            {
                                l_oDataRow = pio_oDTDest.NewRow();
                                l_oDataRow[m_sNameField] = l_sName;
                                l_oDataRow[m_sNumberField] = l_oItem.OtherTelephoneNumber;
                                l_oDataRow[m_sTypeField] = "/O";
                                pio_oDTDest.Rows.Add(l_oDataRow);
                            }
                            if (l_oItem.Email1Address!=null && l_oItem.Email1Address != "")
                            {
                                l_oDataRow = pio_oDTDest.NewRow();
                                l_oDataRow[m_sNameField] = l_sName;
                                // The e-mail address goes into the number column, so that column
                                // must accept any text.
                                l_oDataRow[m_sNumberField] = l_oItem.Email1Address;
                                l_oDataRow[m_sTypeField] = "/@";
                                pio_oDTDest.Rows.Add(l_oDataRow);
                            }
                        }
                    }
                    catch (System.Exception )
                    {
                        // Reading failed: the rows added so far stay, and null tells the caller.
                        return null;
                    }
                }
            }
            // DataSet is read without a check, so the table must belong to a DataSet or this line
            // throws.
            return pio_oDTDest.DataSet.GetXml();
        }
		#endregion

		#region Propriétés Publiques
		/// <summary>
		/// Namespace
		/// </summary>
		public string Namespace 
		{
			get {return m_sNameSpace;}
			set {m_sNameSpace = value;}
		}
		private string m_sNameSpace ="MAPI";
		private string m_sStore = null;
		private string m_sFolder = null;
		/// <summary>
		/// Nom du champ utilisé pour le nom (Valeur par défaut : Name)
		/// </summary>
		public string NameField 
		{
			get {return m_sNameField;}
			set {m_sNameField = value;}
		}
		/// <summary>
		/// Nom du champ utilisé pour le numéro (Valeur par défaut : Number)
		/// </summary>
		public string NumberField 
		{
			get {return m_sNumberField;}
			set {m_sNumberField = value;}
		}
		/// <summary>
		/// Nom du champ utilisé pour le type (Mobile, Bureau, Domicile) (Valeur par défaut : Type)
		/// </summary>
		public string TypeField 
		{
			get {return m_sTypeField;}
			set {m_sTypeField = value;}
		}

		private string m_sNameField = "Name";
		private string m_sNumberField = "Number";
		private string m_sTypeField = "Type";
		#endregion
	}
}
