/*
 * Exception with a message and an optional inner cause, both handed to the base Exception.
 */
using System;

namespace CyroNia.common.card
{
	public class CardGenerationExcepiton : Exception
	{
		public CardGenerationExcepiton(String s):base(s)
		{

		}

		public CardGenerationExcepiton(String s, Exception e):base(s, e)
		{

		}
	}
}
