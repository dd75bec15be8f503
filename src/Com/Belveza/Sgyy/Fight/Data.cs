/*
 * Base record with an id and an optional name and info, set only by constructors and read-only
 * afterwards; the parameterless form leaves id 0.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class Data
	{
		private int m_id;
		private string m_name;
		private string m_info;

		public Data(int id)
		{
			m_id =id;
		}
		public Data()
		{
		}
		
		public Data(int id, string name, string info):this(id)
		{
			m_name = name;
			m_info = info;
		}

		public int id
		{
			get{ return m_id;}
		}
		
		public string name
		{
			get{ return m_name;}
		}
		
		public string info
		{
			get{ return m_info;}
		}
	}
}
