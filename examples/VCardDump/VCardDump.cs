/*
 * A console program that parses the .vcf file named on the command line into a vCard and prints
 * what each vCard getter returns, one labelled line per value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using vCardTools;

namespace VCardDump
{
	/// <summary>
	/// Does a caller's part for VCardTools: reads the .vcf file named on the command line and
	/// prints what the vCard getters return.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: VCardDump <file.vcf>");
				return 2;
			}
			// UTF-8 without a byte order mark, so non-ASCII names print correctly and no BOM bytes
			// come before the output.
			Console.OutputEncoding = new UTF8Encoding(false);
			Dump(new vCard(File.ReadAllText(args[0])), Console.Out);
			return 0;
		}

		public static void Dump(vCard card, TextWriter output)
		{
			output.WriteLine("version: " + card.GetVersion());
			output.WriteLine("name: " + card.GetName());
			output.WriteLine("full name: " + card.GetFullName());
			foreach (string type in card.KnownTypes)
			{
				// Tries the bare type name first, then with a "TYPE=" prefix. A type that matches
				// neither prints no line.
				string number = card.GetPhoneNumber(type) ?? card.GetPhoneNumber("TYPE=" + type);
				if (number != null)
					output.WriteLine("phone " + type + ": " + number);
			}
			output.WriteLine("e-mail: " + card.GetEmail());
			output.WriteLine("address: " + card.GetAddress());
			output.WriteLine("organisation: " + card.GetOrganization());
			output.WriteLine("birthday: " + card.GetBirthday());
			output.WriteLine("revision: " + card.GetRevision());
			output.WriteLine("note: " + card.GetNote());
			Image photo = card.GetPhoto();
			// Prints the decoded width and height, or "none" when GetPhoto returns null.
			output.WriteLine("photo: " + (photo != null ? "decodes, " + photo.Width + "x" + photo.Height : "none"));
		}
	}
}
