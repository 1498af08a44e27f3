/*
 * Holds contact data read from the phone: a contact has an id and a list of ContactField objects,
 * each with an id, type ids, a mapping, a label and a text.
 */
using System;
using System.Collections;


namespace ValteVanor
{
	public class ContactField
	{

		public int Id;
		public ArrayList Type;
		public int Mapping;
		public String Label;
		public String Text;

		public ContactField(int pi_iId)
		{

			this.Id			= pi_iId;
			this.Type		= new ArrayList();
			this.Mapping	= 0;
			this.Label		= null;
			this.Text		= null;
		}

		public ContactField() : this(0)
		{
		}
	}

	public class Contact
	{
		public int			Id;
		public ArrayList	Fields;

		public Contact(int pi_iId)
		{
			Id = pi_iId;
			Fields = new ArrayList();
		}

		public Contact() : this(0)
		{
		}
	}
}
