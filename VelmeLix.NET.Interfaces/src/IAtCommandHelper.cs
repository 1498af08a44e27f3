/*
 * Describes one bundle of settings as readable and writable properties only: text values, on/off
 * flags, whole-number values and an array of phone books. The phonebook and SMS provider
 * interfaces receive it through a write-only AtCommandHelper property. No method, event or default
 * value is declared, so every value and every check on it comes from the implementing class. Since
 * all members have setters, any code holding the reference can change a value at any time.
 */
namespace VelmeLix.NET.Interfaces
{
    /// <summary>
    /// IAtCommandHelper
    /// </summary>
    public interface IAtCommandHelper
    {
      /// <summary>
      /// The type puts no format rule on string members like this one: null, empty and any length
      /// all fit the signature, so each reader must handle those cases itself.
      /// </summary>
      string Ckpd {
        get;
        set;
      }

      string Csq {
        get;
        set;
      }

      string Cbc {
        get;
        set;
      }

      string Clcc {
        get;
        set;
      }

      string Clip {
        get;
        set;
      }

      string Cpbr {
        get;
        set;
      }

      string Cpbs {
        get;
        set;
      }

      string Cpms {
        get;
        set;
      }

      string Cmgf {
        get;
        set;
      }

      string Cmgr {
        get;
        set;
      }

      string Cmgs {
        get;
        set;
      }

      string Cmgw {
        get;
        set;
      }

      string Cmss {
        get;
        set;
      }

      string Chup {
        get;
        set;
      }

      string Cscs {
        get;
        set;
      }

      string Cnmi {
        get;
        set;
      }

      string Crc {
        get;
        set;
      }

      string Cmti {
        get;
        set;
      }

      string Ring {
        get;
        set;
      }

      string Cring {
        get;
        set;
      }

      string Gmi {
        get;
        set;
      }

      string Cpas {
        get;
        set;
      }

      string Cpin {
        get;
        set;
      }

      string Creg {
        get;
        set;
      }

      string Cmgd {
        get;
        set;
      }

      string Cgsn {
        get;
        set;
      }

      string Cmgl {
        get;
        set;
      }

      string Cops {
        get;
        set;
      }

      string Ckev {
        get;
        set;
      }

      string Ciev {
        get;
        set;
      }

      string Clck {
        get;
        set;
      }

      string Egsn {
        get;
        set;
      }

      string Cusd {
        get;
        set;
      }

      string Cmer {
        get;
        set;
      }

      string Cd {
        get;
        set;
      }

      string Ce {
        get;
        set;
      }

      string Cz {
        get;
        set;
      }

      string Ca {
        get;
        set;
      }

      string ClckFac {
        get;
        set;
      }

      /// <summary>
      /// Eol, Cr and Lf are separate strings, and the interface does not tie Eol to the other two,
      /// so setting one leaves the others as they were.
      /// </summary>
      string Eol {
        get;
        set;
      }

      string Cr {
        get;
        set;
      }

      string Lf {
        get;
        set;
      }

      string CnmiMode {
        get;
        set;
      }

      string CmerMode {
        get;
        set;
      }

      string CharSet {
        get;
        set;
      }

      string ClipMode {
        get;
        set;
      }

      string CrcMode {
        get;
        set;
      }

      /// <summary>
      /// Pin is a string next to the separate UsePin and QuotePin flags; nothing here links the
      /// three, so changing one does not change the others.
      /// </summary>
      string Pin {
        get;
        set;
      }

      string Imei1 {
        get;
        set;
      }

      string Imei2 {
        get;
        set;
      }

      string SmsStore {
        get;
        set;
      }

      string SmsCategory {
        get;
        set;
      }

      /// <summary>
      /// OkString, the two ErrorString slots and the three BusyString slots are independent
      /// properties; another variant would need a new member here and in every implementer.
      /// </summary>
      string OkString {
        get;
        set;
      }

      string PromptString {
        get;
        set;
      }

      string ErrorString1 {
        get;
        set;
      }

      string ErrorString2 {
        get;
        set;
      }

      string BusyString1 {
        get;
        set;
      }

      string BusyString2 {
        get;
        set;
      }

      string BusyString3 {
        get;
        set;
      }

      string NetworkOperator {
        get;
        set;
      }

      string PreInitString {
        get;
        set;
      }

      string ModeOn {
        get;
        set;
      }

      string ModeOff {
        get;
        set;
      }

      string ModePostOn {
        get;
        set;
      }

      string AfterDial {
        get;
        set;
      }

      string AfterAccept {
        get;
        set;
      }

      string AdditionalInitString {
        get;
        set;
      }

      string AdditionalDeinitString {
        get;
        set;
      }

      string IncomingStore {
        get;
        set;
      }

      string OutgoingStore {
        get;
        set;
      }

      /// <summary>
      /// Each element carries its own read and select commands, timeout and entry table; the
      /// signature allows any length, or null.
      /// </summary>
      IPhoneControlPhonebook[] PhoneBooks {
        get;
        set;
      }

      int CommPort {
        get;
        set;
      }

      string Handshake {
        get;
        set;
      }

      string Settings {
        get;
        set;
      }

      string PhoneVendor {
        get;
        set;
      }

      string BtDeviceName {
        get;
        set;
      }

      /// <summary>
      /// Nothing here keeps CurrentPhonebookIndex within the bounds of PhoneBooks, so code that
      /// uses it as an index into that array should check the bounds first.
      /// </summary>
      bool MultiplePhonebooks {
        get;
        set;
      }

      /// <summary>
      /// Each Use flag matches a string member by name (UseCnmi with Cnmi and CnmiMode, for
      /// instance), but the interface enforces no link between a flag and its text.
      /// </summary>
      bool UseCnmi {
        get;
        set;
      }

      bool UseCmer {
        get;
        set;
      }

      bool UseClip {
        get;
        set;
      }

      bool UseCrc {
        get;
        set;
      }

      bool UseClcc {
        get;
        set;
      }

      bool UseCpas {
        get;
        set;
      }

      bool UseCops {
        get;
        set;
      }

      bool UseCbc {
        get;
        set;
      }

      bool UseCsq {
        get;
        set;
      }

      bool UseReset {
        get;
        set;
      }

      bool UseCyclicCheck {
        get;
        set;
      }

      bool UseCts {
        get;
        set;
      }

      bool UseCd {
        get;
        set;
      }

      bool UseBtManager {
        get;
        set;
      }

      bool UseBthSecurity {
        get;
        set;
      }

      bool UseMode {
        get;
        set;
      }

      bool UsePin {
        get;
        set;
      }

      bool UseToda {
        get;
        set;
      }

      /// <summary>
      /// The four Quote and Terminate flags for keypad and dial are separate bools, so any
      /// combination is allowed, all four false included.
      /// </summary>
      bool QuoteKeypad {
        get;
        set;
      }

      bool TerminateKeypad {
        get;
        set;
      }

      bool QuoteDial {
        get;
        set;
      }

      bool TerminateDial {
        get;
        set;
      }

      int WaitAfterDial {
        get;
        set;
      }

      int WaitAfterAccept {
        get;
        set;
      }

      bool IgnoreMessageStore {
        get;
        set;
      }

      bool QuotePin {
        get;
        set;
      }

      bool SmsTextMode {
        get;
        set;
      }

      bool SmsStoreSent {
        get;
        set;
      }

      bool SendStoredSms {
        get;
        set;
      }

      bool ReadAllSms {
        get;
        set;
      }

      bool IsFendetiaOs {
        get;
        set;
      }

      bool IsWinCeOs {
        get;
        set;
      }

      bool ControlHeadset {
        get;
        set;
      }

      bool DisconnectAfterDial {
        get;
        set;
      }

      bool HeadsetOnStartup {
        get;
        set;
      }

      bool DontFilterHash {
        get;
        set;
      }

      int WaitAfterOpen {
        get;
        set;
      }

      int CurrentPhonebookIndex {
        get;
        set;
      }

      int SmsStoreMode {
        get;
        set;
      }

      int SmsCallerNumberPos {
        get;
        set;
      }

      int SmsCallerNamePos {
        get;
        set;
      }

      int SmsDatePos {
        get;
        set;
      }

      int SmsTimePos {
        get;
        set;
      }

      int FendetiaPort {
        get;
        set;
      }

      /// <summary>
      /// DefaultTimeout is an int like the timeout parameter of the SendAtCommand and SendCommData
      /// delegates, but the interface does not pass it to them; callers supply that argument
      /// themselves.
      /// </summary>
      int DefaultTimeout {
        get;
        set;
      }

      /// <summary>
      /// SmsCategoryValue is separate from the SmsCategory string, so the two can disagree unless
      /// an implementer keeps them in step.
      /// </summary>
      int SmsCategoryValue {
        get;
        set;
      }
    }
}
