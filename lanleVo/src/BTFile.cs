/*
 * Holds metadata for one file: its name, its size as an int, and its creation and permission text.
 * The constructor sets each value, and plain properties change it without checks.
 */
namespace lanleVo
{
    public class BTFile
    {
		private string fileName = null;
		private int fileSize = 0;
		private string created = null;
		private string permission = null;

		public string FileName 
		{ 
			get{ return fileName; }
			set{ fileName = value; }
		}		
		public int FileSize 
		{
			get{ return fileSize; }
			set{ fileSize = value; }
		}		
		public string Permission 
		{
			get{ return permission; }
			set{ permission = value; }
		}
		public string Created 
		{
			get{ return created; }
			set{ created = value; }
		}

		public BTFile(string fileName, int fileSize, string created, string permission)
		{
            this.fileName = fileName;
            this.fileSize = fileSize;
            this.created = created;
            this.permission = permission;
		}

    }
}
