/*
 * Holds a mutable integer X and Y pair set by the constructor.
 */
using UnityEngine;

namespace Almevia
{
	public class CoOrdinates
	{
		
		public CoOrdinates(int inX, int inY)
		{
			X = inX;
			Y = inY;
		}
		public int X; 
		public int Y;
	}			
}
