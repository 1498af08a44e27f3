using System;
using System.Collections;
using System.Windows.Forms;
using VelmeLix.NET.Interfaces;
using zOutlookTools;
using System.Data;

namespace VelmeLix.PhonebookProvider
{
    /// <summary>
    /// Reads contacts from a chosen folder into the host phonebook table. All host services are
    /// optional, and calls to them are skipped while they are unset.
    /// </summary>
    public class Outlook : IPhonebookProvider
    {
        #region privates
        private IAtCommandHelper atc = null;
        private ILogger logger = null;
        private ISplashStatus splashScreen = null;
        private IMessageBox messageBox = null;
        private zContacts outlookContacts = null;
        #endregion privates


        #region Class constructor
        public Outlook()
            {

            }
        #endregion Class constructor


        #region public Properties
        public IAtCommandHelper AtCommandHelper
            {
            set { atc = value; }
            }

        public ILogger Logger
            {
            set { logger = value; }
            }

        public ISplashStatus SplashScreen
            {
            set { splashScreen = value; }
            }

        public IMessageBox MessageBox
            {
            set { messageBox = value; }
            }
        #endregion public Properties


        /// <summary>
        /// Flipping "UsesComm" to false tells the host that this provider needs no serial link. The
        /// key is only changed if the host already put it in the table, never added. The method
        /// always returns true.
        /// </summary>
        public bool InitializeProvider(Hashtable options)
            {
            // change provider setting
            if (options.ContainsKey("UsesComm"))
                options["UsesComm"] = false;

            // Write Log file
            DoWriteLog("Outlook Phonebook Provider Init.");

            // Always return true
            return true;
            }


        public bool GetPhoneBook(IPhoneControlPhonebook phoneBook)
            {
            // Sanity check
            if (phoneBook.FolderPath == null)
                {
                // With a null folder path there is no contacts folder to open, so nothing is read
                // and the caller gets false.
                DoWriteLog("folderPath was not set!");
                return false;
                }

            // create new Outlook Object
            outlookContacts = new zContacts(phoneBook.FolderPath);
            // Checking for null here is only defensive: after a successful constructor call the
            // reference is never null, so the failure branch below is reached only through the
            // FolderPath check.
            if (outlookContacts != null)
                {
                // Write Log file
                DoWriteLog("Outlook Phonebook Provider GetPhonebook.");

                // Initialize the PhonebookDataTable
                phoneBook.InitializePBEntries();

                // Read Contacts into the DataTable
                DataTable contactsDT = phoneBook.PbEntries;
                // GetContacts fills the table that InitializePBEntries just set up on the
                // phonebook. Reading PbEntries before that call could hand over a table that is
                // stale or missing. It returns null when reading failed.
                if (outlookContacts.GetContacts(ref contactsDT) == null)
                    return false;

                // Success
                return true;
                }

            // Failure
            return false;
            }


        public bool AddPhonebookEntry(IPhoneControlPhonebook phoneBook, IPhonebookEntry newEntry)
            {
            // Single entries cannot be added through this provider, so any call throws rather than
            // returning false.
            throw new NotSupportedException();
            }


        public bool WritePhonebook(IPhoneControlPhonebook phoneBook)
            {
            // This provider only reads; any attempt to write the phonebook back throws.
            throw new NotSupportedException();
            }


        #region Events
        /// <summary>
        /// These events are part of the interface and are never raised here.
        /// </summary>
        public event EventHandlerSendAtCommand SendAtCommand;
        public event EventHandlerSendCommData SendCommData;
        public event EventHandler PhonebookChanged;

        /// <summary>
        /// Send Out Message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="icon"></param>
        private void DoShowMessageBox(string message, MessageBoxIcon icon)
            {
            if (messageBox != null)
                {
                messageBox.ShowMessageBox(message, icon);
                }
            }

        /// <summary>
        /// Send Out Log File Entry
        /// </summary>
        /// <param name="logEntry"></param>
        private void DoWriteLog(string logEntry)
            {
            if (logger != null)
                logger.WriteLog(logEntry);
            }

        /// <summary>
        /// Send Out Splash Screen Status
        /// </summary>
        /// <param name="status"></param>
        private void DoSetSplashStatus(string status)
            {
            if (splashScreen != null)
                splashScreen.SetStatus(status);
            }

        #endregion Events
        }
    }
