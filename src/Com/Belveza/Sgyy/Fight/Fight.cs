/*
 * Holds one test method that writes "Fight " plus the given text to the Unity log.
 */
using UnityEngine;

using Com.Belveza.Sgyy.Fight;




namespace Com.Belveza.Sgyy.Fight
{
	public class Fight
	{
        public Fight()
        {
        }

        public void test(string v)
        {
            Debug.Log("Fight "+v);

        }
	}
}
