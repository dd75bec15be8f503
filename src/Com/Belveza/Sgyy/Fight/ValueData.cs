/*
 * Data record pairing an id with an arbitrary object value.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class ValueData : Data{

		public object value;

		public ValueData (int id, object value) : base(id)
		{
			this.value = value;
		}
	}
}
