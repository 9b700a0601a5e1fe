/*
 * Enumerations for where a token's value comes from, which data type it has, and whether it uses
 * the List or Tags value format.
 */
namespace Fennorix.BPM.Mvc.Models
{
	using System;

	public enum TokenizerSourceType
	{
		Literal = 0,
		Data = 1,
		TemplateParameter = 2,
	}

	public enum TokenizerType
	{
		String = 0,

		Decimal = 1,

		Boolean = 2,

		DateTime = 3,

		Guid = 4,

		FullText = 5,

		Time = 6,

		Integer = 7,

		Document = 8,

		Dictionary = 9,

		Email = 10,
		
		/// <summary>
		///     Colectie de atasamente.
		/// </summary>
		Attachment = 11,
		
	}

	public enum TokenizerValueFormat
	{
		List = 0,

		Tags = 1,
	}
}
