/*
 * Lists three serializable ways of showing response choices: drop-down, radio buttons or command
 * buttons.
 */
namespace Fennorix.Steps.Configuration
{
	using System;

	[Serializable]
	public enum ResponsesDisplayMode
	{
		DropDownList,
		RadioButtonsList,
		CommandButtonsList
	}
}
