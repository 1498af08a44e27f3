using System;
using System.Text;
using System.Drawing;
using System.IO;

namespace vCardTools
{
	/// <summary>
	/// A basic vCard parser class to extract
	/// common properties and parameters of a
	/// version 2.1, 3.0 vCard.
	/// </summary>
	/// <remarks>
	/// Instead of converting the vCard to it's
	/// own proprietary object structure, the
	/// methods of this class will search and
	/// get the property form the vCard.
	/// Therefore the programmer have to care about
	/// cardinality and existence of properties in the vCard.
	/// 
	/// Methods are provided to create a Name from the
	///	N property, a full name from the FN property,
	/// and address from the ADR property, and two
	/// for byte arrays and images by the PHOTO or LOGO
	/// property.
	/// 
	/// Some of the supported types are:
	/// TYPE=DOM,INTL,POSTAL,PARCEL,HOME,WORK ADR
	/// TYPE=HOME,WORK,PREF,VOICE,FAX,MSG,CELL,PAGER,BBS,MODEM,CAR,ISDN,VIDEO,AOL,APPLELINK,ATTMAIL,CIS,EWORLD,INTERNET,IBMMAIL,MCIMAIL,POWERSHARE,PRODIGY,TLX,X400 TEL
	/// TYPE=HOME,WORK,INTERNET TEL
	/// 
	/// Works yet only for text and BASE64 values!
	/// No CONTENT type!
	/// 
	/// vCard oriented:
	/// VALUE=HOME	ENCODING=7BIT|8BIT|BASE64
	/// 
	/// HTML oriented:
	/// TYPE=INLINE	ENCODING=QUOTED-PRINTABLE|BASE64	CHARSET=UTF-8|ISO-8859-1|...
	/// TYPE=URL	VALUE=HOME	CHARSET=UTF-8|ISO-8859-1|...
	/// TYPE=CID	VALUE=HOME	ENCODING=QUOTED-PRINTABLE|BASE64	CHARSET=UTF-8|ISO-8859-1|...
	/// 
	/// If no CHARSET parameter is given, ISO-8859-1 is assumed as encoding.
	/// </remarks>
	public class vCard
	{
		#region Public fields

		/// <summary>
		/// Enumeration indices for names of vCard properties
		/// Use this indices to access names and objects of vCard properties
		/// within the vCard object, e.g.
		/// 
		/// Tokens[vCard.LOGO]
		/// </summary>
		public const int LOGO=0;
		public const int URL=1;
		public const int PHOTO=2;
		public const int LABEL=3;
		public const int FN=4;
		public const int TITLE=5;
		public const int SOUND=6;
		public const int VERSION=7;
		public const int TEL=8;
		public const int EMAIL=9;
		public const int TZ=10;
		public const int GEO=11;
		public const int NOTE=12;
		public const int BDAY=13;
		public const int ROLE=14;
		public const int REV=15;
		public const int UID=16;
		public const int KEY=17;
		public const int MAILER=18;
		public const int NAME=19;
		public const int XTENSION=20;
		public const int ADR=21;
		public const int ORG=22;
		public const int NICK=23;

		/// <summary>
		/// Enumeration indices for names of vCard parameters
		/// Use this indices to access names and objects of vCard parameters
		/// within the vCard object, e.g.
		/// 
		/// Params[vCard.TYPE]
		/// </summary>
		public const int TYPE=0;
		public const int VALUE=1;
		public const int ENCODING=2;
		public const int CHARSET=3;
		public const int LANGUAGE=4;

		/// <summary>
		/// Enumeration indices for names of vCard encodings
		/// Use this indices to access names and objects of vCard encodings
		/// within the vCard object, e.g.
		/// 
		/// Encodings[vCard.QPRINTABLE]
		/// </summary>
		public const int C7BIT=0;
		public const int C8BIT=1;
		public const int QPRINTABLE=2;
		public const int BASE64=3;

		/// <summary>
		/// Enumeration indices for names of vCard types
		/// Use this indices to access names and objects of vCard types
		/// within the vCard object, e.g.
		/// 
		/// Paramtype[vCard.CONTENT]
		/// </summary>
		public const int INLINE=0;
		public const int CONTENT=2;
		public const int CID=3;
		#endregion

		#region Private constants

		public const string VCARDBEGIN	="BEGIN:VCARD";
		public const string VCARDEND	="END:VCARD";
		private const string TokenSeparator = ":";
		private const string TokenType		=";";
		private const string TokenValue		="=";
		private const string TokenEol		="\r\n";
		#endregion

		#region Read only vCard related data members

		public string[] Tokens=	{
									"LOGO","URL","PHOTO","LABEL","FN","TITLE",
									"SOUND","VERSION","TEL","EMAIL","TZ",
									"GEO","NOTE","BDAY","ROLE","REV","UID",
									"KEY","MAILER","N","X-","ADR","ORG","NICKNAME"
								};

		public string[] KnownTypes=
								{
									//	ADR
									"DOM","INTL","POSTAL","PARCEL","HOME","WORK",
									//	TEL
									"PREF","VOICE","FAX","MSG","CELL","PAGER","BBS","MODEM",
									"CAR","ISDN","VIDEO","AOL","APPLELINK","ATTMAIL",
									"CIS","EWORLD","INTERNET","IBMMAIL","MCIMAIL", 
									"POWERSHARE","PRODIGY","TLX","X400",
									//	GRAPHICS TYPES
									"GIF","CGM","WMF","BMP","MET","PMB","DIB","PICT",
									"TIFF","PDF","PS","JPEG","QTIME",
									"MPEG","MPEG2","AVI",
									//	SOUNDS
									"WAVE","AIFF","PCM",
									//	KEY TYPES
									"X509","PGP"
								};

		public string[] Params=	{
									"TYPE","VALUE","ENCODING","CHARSET",
									"LANGUAGE"
								};

		public string[] Encodings={
									"7BIT","8BIT","QUOTED-PRINTABLE","BASE64"
								};

		public string[] Paramtype={
									"INLINE","URL","CONTENT-ID","CID"
								};

		private string[] vCardData=null;

		#endregion

		#region Public methods
		/// <summary>
		/// Constructor to create a vCard object from a stream of 
		/// bytes in the vCard format.
		/// </summary>
		/// <param name="pi_sVCardData">
		/// byte stream containing the vCard, as string
		/// </param>
		public vCard(string pi_sVCardData)
		{
			// CRLF is folded to LF before splitting so lines split on '\n' carry no trailing '\r';
			// lone CR line ends are left in place and would break the Equals checks on BEGIN and
			// END.
			string cardText=pi_sVCardData.Replace(TokenEol,"\n");
			//	Split vcard into lines
			vCardData=cardText.Split('\n');
		}
		/// <summary>
		/// Returns the value of the first line whose property name is token (or, for a token ending in
		/// '-' such as "X-", starts with it) and, when type is non-null,
		/// carries that exact parameter; returns null when nothing matches or the END line comes
		/// first. parameters receives the split parameter block, or null when the line has none.
		/// </summary>
		private string GetStringAfter(	string token,
										string type,
										ref string[] parameters	)
		{
			parameters=null;

			// Search if token appears after token, if yes, convert the string
			// after the token to an appropriate character representation
			for(int index=0;
				index<vCardData.Length;
				index++)
			{
				string currentLine=vCardData[index];

				//	Skip Start and End
				if(currentLine.Equals(VCARDBEGIN))
					continue;
				// Lines after the first END:VCARD are never searched, so only the first card of a
				// multi-card string is read.
				if(currentLine.Equals(VCARDEND))
					break;

				//	Search token first, parameter and value after.
				if(currentLine.StartsWith(token) && (token.EndsWith("-") ||
					currentLine.IndexOfAny(":;".ToCharArray())==token.Length))
				{
					bool binary=token.Equals(Tokens[PHOTO]) || token.Equals(Tokens[LOGO]);
					// A line ending in '=' is treated as continued, as with a quoted-printable
					// soft break, and the next line is joined to it; a PHOTO or LOGO line ends in
					// '=' for base64 padding and is not joined. Only one continuation line is
					// joined.
					if(!binary && currentLine.EndsWith(TokenValue) && index+1<vCardData.Length)
					{
						//	Correct current line data, to search for parameters
						currentLine=currentLine.Substring(0,currentLine.Length-1)+
									vCardData[index+1];
						//	Skip next line
						index++;
					}

					//	Search for a colon after the token!
					int colonAt=token.Length;
					// The colon is searched from the end of the token, so a colon inside a
					// parameter value would be taken as the separator.
					colonAt=currentLine.IndexOf(TokenSeparator,colonAt);

					if(colonAt!=-1)
					{
						// Parameters start one character after the token, skipping the ';' that
						// follows it. For "TEL;HOME:123" with token "TEL", paramsAt is 4 and
						// colonAt is 7, giving the block "HOME".
						int paramsAt=token.Length+1;

						string paramsBlock="";
						if(paramsAt<=colonAt)
						{
							paramsBlock=currentLine.Substring(paramsAt,
								colonAt-paramsAt);
						}

						if(paramsBlock!="")
						{
							// Split on ';' only. "TYPE=HOME,WORK" stays one entry, so a type
							// filter must equal the whole entry text, e.g. "HOME" or "TYPE=HOME"
							// as written in the card.
							parameters=paramsBlock.Split(new char[]{TokenType[0]});
							if(type!=null)
							{
								bool matchfound=false;

								foreach(string parameter in parameters)
									if(parameter.Equals(type))
										matchfound=true;

								// A non-matching line is skipped and the search goes on, so a
								// later line of the same property can still match the requested
								// type.
								if(matchfound==false)
									continue;
							}
						}
						else
							parameters=null;

						string value=currentLine.Substring(colonAt+1);

						//	binary types need extra coding
						if(binary)
						{
							// PHOTO and LOGO values skip charset and quoted-printable handling and
							// are returned as raw base64 text.
							System.Text.StringBuilder base64=new System.Text.StringBuilder(
															value.Replace("\n",""));
							// Following lines that begin with a space are folded continuation
							// lines. Each is trimmed and appended, so the result is one unbroken
							// base64 string.
							index++;
							for(;
								index<vCardData.Length &&
								vCardData[index].StartsWith(" ");
								index++)
							{
								//	remove EOL and append value from subsequent lines as
								//	defined by vCard specification
								base64.Append(vCardData[index].Replace("\n","").Trim());
							}

							return base64.ToString();
						}

						// A text value folds the same way; each fold (line end and one space) is
						// removed.
						for(;
							index+1<vCardData.Length &&
							vCardData[index+1].StartsWith(" ");
							index++)
							value+=vCardData[index+1].Substring(1);
	
						return ConvertCharset(value,parameters);
					}
				}
			}
			return null;
		}
		#endregion Public methods

		#region Private Methods

		/// <summary>
		/// Picks the charset from a CHARSET= parameter, defaulting to ISO-8859-1, then decodes =XX
		/// escapes of a QUOTED-PRINTABLE value only (ENCODING=QUOTED-PRINTABLE, or the bare
		/// QUOTED-PRINTABLE that vCard 2.1 allows). Every branch leaves the value unchanged.
		/// </summary>
		private string ConvertCharset(string value,string[] parameters)
		{
			string result=value;
			string charset="ISO-8859-1";
			bool quoted=false;

			if(	parameters!=null && parameters.Length>0 )
			{
				foreach(string parameter in parameters)
				{
					// "CHARSET=UTF-8" splits into "CHARSET" and "UTF-8". Entries without '=' have
					// one part and are ignored, but for a bare QUOTED-PRINTABLE.
					string[] keyvalue=parameter.Split(TokenValue.ToCharArray());
					if(keyvalue[keyvalue.Length-1].Equals(Encodings[QPRINTABLE]))
						quoted=true;
					if(keyvalue.Length>1)
					{
						if(keyvalue[0].Equals(Params[ENCODING]))
						{
							if(	(keyvalue[1].Equals(Encodings[QPRINTABLE]))	||
								(keyvalue[1].Equals(Encodings[C7BIT]))	||
								(keyvalue[1].Equals(Encodings[C8BIT]))	)
							{
								//	Quoted printable "=" is converted to "=3D"
								result=value;
							}
							if(keyvalue[1].Equals(Encodings[BASE64]))
							{
								result=value;
							}
						}
						if(keyvalue[0].Equals(Params[CHARSET]))
						{
							charset=keyvalue[1];
						}
					}
				}
			}
			return ParseBinary(result,charset,quoted);
		}

		/// <summary>
		/// When quoted, replaces each =XX hex escape with the character of that code; then
		/// reinterprets the text in the given encoding. For example, "=41" becomes "A".
		/// </summary>
		private string ParseBinary(	string	data,
									string	encoding,
									bool	quoted)
		{
			int pos=0;
			while(quoted && (pos=data.IndexOf(TokenValue,pos))>-1)
			{	//	extract special
				// pos+3<=Length makes sure both hex digits exist, so a trailing "=" or "=4" is
				// left alone.
				if(	pos+3<=data.Length &&
					Uri.IsHexDigit(data[pos+1]) &&
					Uri.IsHexDigit(data[pos+2])	)
				{
					string schar=data.Substring(pos,3);
					short ucode=Convert.ToInt16(schar.Substring(1),16);
					// Replace acts on every occurrence of the same escape at once, so later copies
					// are decoded in the same pass.
					data=data.Replace(	schar,
										string.Format("{0}",Convert.ToChar(ucode)));
				}
				pos++;
			}
			// For ISO-8859-1 the code points 0 to 255 are already the Latin-1 characters, so no
			// re-encoding is needed.
			if(encoding.ToUpper().Equals("ISO-8859-1"))
			{
				return data;
			}
			System.Text.Encoding TextEncoder=System.Text.Encoding.GetEncoding(encoding);
			// Each character now holds one byte value (0 to 255), so ISO-8859-1 gives the bytes back.
			return TextEncoder.GetString(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(data));
		}
		#endregion Private Methods

		#region Public methods

		public string GetVersion()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[VERSION],
									null,
									ref parameters	);
		}

		/// <summary>
		/// Returns FN when present. Otherwise it rebuilds a display name from the structured N
		/// value in the order prefix, given, additional, family.
		/// </summary>
		public string GetName()
		{
			string[] parameters=null;
			//	Prefer s formatted name if available
			string displayName=GetStringAfter(	Tokens[FN],
										null,
										ref parameters	);
			if(displayName==null)
			{
				displayName=GetStringAfter(	Tokens[NAME],
										null,
										ref parameters	);
				if(displayName!=null)
				{	//	The rules for name forming are defined in RFC2426
					//	8.2 Structured Type Values:
					string[] split=displayName.Split(TokenType.ToCharArray() );
					// N parts are family;given;additional;prefix;suffix. For "Doe;John;Q;Dr" the
					// result is "Dr John Q Doe". The suffix is never used.
					displayName="";
					//	Prefix
					if(split.Length>=4)
						displayName+=split[3]+" ";
					if(split.Length>=2)
						displayName+=split[1]+" ";
					if(split.Length>=3)
						displayName+=split[2]+" ";
					displayName+=split[0];
					// The trims remove the spaces left behind by empty parts.
					displayName=displayName.TrimEnd(" ".ToCharArray());
					displayName=displayName.TrimStart(" ".ToCharArray());
				}
			}
			return displayName;
		}
		public string GetNameUnformated()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[NAME],
									null,
									ref parameters	);
		}
		public string GetFullName()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[FN],
									null,
									ref parameters	);
		}

		public string GetRevision()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[REV],
									null,
									ref parameters	);
		}

		public string GetBirthday()
		{
			string[] parameters=null;
			string birthday=GetStringAfter(	Tokens[BDAY],
											null,
											ref parameters	);
			if(birthday!=null)
				birthday=birthday.Trim();
			return birthday;
		}
		public string GetOrganization()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[ORG],
									null,
									ref parameters	);
		}
		/// <summary>
		/// type filters on an exact parameter entry. Passing null returns the first TEL line of any
		/// kind.
		/// </summary>
		public string GetPhoneNumber(	string type)
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[TEL],
									type,
									ref parameters	);
		}

		public string GetAddress()
		{
			return GetAddress(	null	);
		}
		public string GetAddress(	string type)
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[ADR],
									type,
									ref parameters	);
		}
		public string GetLabel(	string type)
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[LABEL],
									type,
									ref parameters	);
		}

		public string GetEmail()
		{
			return GetEmail(	null	);
		}
		public string GetEmail(	string type)
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[EMAIL],
									type,
									ref parameters	);
		}

		public string GetUrl()
		{
			return GetUrl(	null	);
		}
		public string GetUrl(	string type)
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[URL],
									type,
									ref parameters	);
		}

		public string GetNote()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[NOTE],
									null,
									ref parameters	);
		}

		public string GetTitle()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[TITLE],
									null,
									ref parameters	);
		}

		public string GetRole()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[ROLE],
									null,
									ref parameters	);
		}

		public string GetNickName()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[NICK],
									null,
									ref parameters	);
		}

		public string GetGeo()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[GEO],
									null,
									ref parameters	);
		}
		public Image GetPhoto()
		{
			string[] parameters=null;
			string base64=GetStringAfter(	Tokens[PHOTO],
											null,
											ref parameters	);
			return ConvertToImage(base64);
		}

		public Image GetLogo()
		{
			string[] parameters=null;
			string base64=GetStringAfter(	Tokens[LOGO],
											null,
											ref parameters	);
			return ConvertToImage(base64);
		}
		/// <summary>
		/// Returns null for a null value, a value of three or fewer characters after trimming,
		/// invalid base64, or data that is not a readable image format.
		/// </summary>
		private static Image  ConvertToImage(string base64)
		{
			if(	(base64!=null)	&&
				(base64.Trim().Length>3)	)
			{
				try{
					byte[] bytes=Convert.FromBase64String(base64);

					MemoryStream ms=new MemoryStream(bytes);
					Image Avatar=Image.FromStream(ms);
					// Copying into a new Bitmap gives an image that does not depend on the
					// MemoryStream, which GDI+ needs kept open for images loaded with FromStream.
					Bitmap picture=new
						System.Drawing.Bitmap(Avatar);
					return picture;
				}
				catch(System.Exception)
				{
					return null;
				}
			}
			else
				return null;
		}

		// get binary data from the base64 codings of PHOTO and LOGO
		// properties
		public string GetPhotoBase64()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[PHOTO],
									null,
									ref parameters	);
		}
		public string GetLogoBase64()
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[LOGO],
									null,
									ref parameters	);
		}
		
		#endregion Public methods

		#region Helper

		/// <summary>
		/// element is an index into Tokens, such as vCard.NOTE. Values outside 0 to 23 throw
		/// IndexOutOfRangeException.
		/// </summary>
		public string GetElement(	int element,
									string type		)
		{
			string[] parameters=null;
			return GetStringAfter(	Tokens[element],
									type,
									ref parameters		);
		}
		public string GetElement(	string element,
									string type		)
		{
			string[] parameters=null;
			return GetStringAfter(	element,
									type,
									ref parameters		);
		}
		#endregion

		#region Helper methods
		public DateTime ConvertUTCDateTime(	string dateTime)
		{
			return VCardTools.VCardHelper.ConvertDateTime(dateTime);
		}
		#endregion Helper methods
	}

} // End of namespace vCardTools
