/*
 * Quality display names; index 0 is the "all" filter and 1 to 5 are white to orange.
 */
namespace Com.Belveza.Sgyy.Init
{
	public class QualityName
	{
		public static readonly string[] QUALITYNAME=new string[]{"所有","白","绿","蓝","紫","橙"};
	}

}
