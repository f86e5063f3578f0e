/*
 * A named list type of import event actions that adds no members.
 */
namespace ShowManager.Client.Model
{
	using System.Collections.Generic;

	public class ImportEventActionList : List<ImportEventAction>
	{
	}
	}
