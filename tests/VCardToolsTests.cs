/*
 * Checks that vCard text is parsed: the vCard constructor takes the raw text, and each Get method
 * returns one property's value or null. VCardHelper converts the compact date and date-time forms.
 * The cases cover CRLF and bare LF line ends, folded lines, quoted-printable values that go on
 * over the next line, a base64 photo, and a card with no END line.
 */
using System;
using vCardTools;
using VCardTools;
using Xunit;

namespace Suite.Tests
{
	public class VCardToolsTests
	{
		/// <summary>
		/// Base64 image data for the PHOTO line; GetPhoto must decode it into an image, and the
		/// test checks its Width.
		/// </summary>
		const string Photo = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGM4IScHRww4OQD1xwwxB+utmQAAAABJRU5ErkJggg==";

		[Fact]
		public void ACardIsReadThroughItsGetters()
		{
			// The text holds two cards, and only the first is read: GetFullName is null even
			// though the second card has FN.
			vCard card = new vCard("BEGIN:VCARD\r\nVERSION:3.0\r\nNOTE:call after six\r\nNICKNAME:Jo\r\nN:Doe;John;Q;Dr;\r\n"
				+ "TEL;TYPE=WORK:111\r\nTEL;TYPE=CELL:222\r\nEMAIL;TYPE=INTERNET:jd@example.org\r\n"
				+ "PHOTO;ENCODING=b;TYPE=PNG:" + Photo + "\r\nBDAY:19700101\r\nEND:VCARD\r\nBEGIN:VCARD\r\nFN:Other\r\nEND:VCARD\r\n");

			Assert.Equal("3.0", card.GetVersion());
			// The N parts Doe;John;Q;Dr are put in the order prefix, given, middle, family: "Dr
			// John Q Doe".
			Assert.Equal("Dr John Q Doe", card.GetName());
			Assert.Null(card.GetFullName());
			Assert.Equal("Jo", card.GetNickName());
			Assert.Equal("222", card.GetPhoneNumber("TYPE=CELL"));
			// The filter is matched against the whole parameter text, so "TYPE=CELL" finds 222,
			// "CELL" alone finds nothing, and null takes the first TEL.
			Assert.Null(card.GetPhoneNumber("CELL"));
			Assert.Equal("111", card.GetPhoneNumber(null));
			Assert.Equal("jd@example.org", card.GetEmail());
			Assert.Equal("call after six", card.GetNote());
			Assert.Equal("19700101", card.GetBirthday());
			Assert.Equal(4, card.GetPhoto().Width);
		}

		[Fact]
		public void QuotedPrintableIsJoinedAndDecodedWithoutSkippingTheNextLine()
		{
			// A closing "=" joins the line to the next: "J=C3=BC=" plus "rgen" decodes under UTF-8
			// to "Jürgen". Reading TEL;CELL afterwards shows the joined line doesn't swallow the
			// line after it.
			vCard card = new vCard("BEGIN:VCARD\nFN;CHARSET=UTF-8;ENCODING=QUOTED-PRINTABLE:J=C3=BC=\nrgen\n"
				+ "ORG;ENCODING=QUOTED-PRINTABLE:M=FCller\nTEL;HOME;ENCODING=QUOTED-PRINTABLE:12=\n34\nTEL;CELL:567\nEND:VCARD");

			Assert.Equal("Jürgen", card.GetFullName());
			Assert.Equal("Müller", card.GetOrganization());
			Assert.Equal("1234", card.GetPhoneNumber("HOME"));
			Assert.Equal("567", card.GetPhoneNumber("CELL"));
		}

		[Fact]
		public void FoldedTextIsUnfoldedAndOnlyQuotedPrintableIsDecoded()
		{
			// Unfolding drops the CRLF and one leading space, so "after" plus "  six" becomes
			// "after six". The URL's "=41" stays as it is because it isn't quoted-printable.
			vCard card = new vCard("BEGIN:VCARD\r\nNOTE:call after\r\n  six\r\nURL:http://x.org/?id=4142\r\nTITLE;QUOTED-PRINTABLE:a=3Db\r\nEND:VCARD");

			Assert.Equal("call after six", card.GetNote());
			Assert.Equal("http://x.org/?id=4142", card.GetUrl());
			Assert.Equal("a=b", card.GetTitle());
		}

		[Fact]
		public void MissingEndOrPropertiesGiveNull()
		{
			// There is no END:VCARD, yet VERSION is still read, and photo data that isn't an image
			// gives null.
			vCard card = new vCard("BEGIN:VCARD\nVERSION:2.1\nPHOTO;ENCODING=BASE64:bm90IGFuIGltYWdl\n");

			Assert.Equal("2.1", card.GetVersion());
			Assert.Null(card.GetName());
			Assert.Null(card.GetBirthday());
			Assert.Null(card.GetPhoneNumber(null));
			Assert.Null(card.GetPhoto());
			Assert.Null(card.GetLogo());
		}

		[Fact]
		public void DatesAreConverted()
		{
			Assert.Equal(new DateTime(1970, 1, 2), VCardHelper.ConvertDateTime("19700102"));
			// Text shorter than yyyyMMdd, or null, gives DateTime.MinValue rather than an
			// exception.
			Assert.Equal(DateTime.MinValue, VCardHelper.ConvertDateTime("1970"));
			Assert.Equal(DateTime.MinValue, VCardHelper.ConvertDateTime(null));
			Assert.Equal(new DateTime(1970, 1, 2, 12, 30, 5), VCardHelper.ConvertDateTime("19700102T123005"));
			DateTime local = new DateTime(2024, 6, 1, 8, 15, 0);
			// ConvertToUTCString and ConvertDateTime make a round trip back to the same local
			// time.
			Assert.Equal(local, VCardHelper.ConvertDateTime(VCardHelper.ConvertToUTCString(local)));
			// The dashed ISO form isn't accepted and throws.
			Assert.Throws<FormatException>(() => VCardHelper.ConvertDateTime("1970-01-02"));
		}
	}
}
