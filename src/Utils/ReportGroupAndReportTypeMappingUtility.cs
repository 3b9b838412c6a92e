/*
 * Maps report groups to the report types they contain and answers the reverse question: which
 * groups hold a given type. The table is a static read-only dictionary built once. Both lookups
 * scan every entry, so a type listed under several groups yields several results. The single-group
 * lookup takes the first of those results and falls back to the enum default when the type appears
 * in no list.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Utils
{
	/// <summary>
	/// All members are static and the table is never modified after initialization, so lookups need
	/// no instance or setup.
	/// </summary>
	public class ReportGroupAndReportTypeMappingUtility
	{
		/// <summary>
		/// Keys are not declared in numeric order, and some types sit under more than one group:
		/// type 59 is in groups 1, 2, 4 and 6, and types 207 and 209 are in groups 4 and 8. The
		/// order inside each list has no effect on lookups, which only test membership.
		/// </summary>
		private static readonly Dictionary<ReportGroups, IEnumerable<ReportTypes>> ReportTypeGroupMappings = new Dictionary<ReportGroups, IEnumerable<ReportTypes>>
		{
			{ (ReportGroups)1, new List<ReportTypes>
			{
				(ReportTypes)1,
				(ReportTypes)2,
				(ReportTypes)9,
				(ReportTypes)3,
				(ReportTypes)4,
				(ReportTypes)5,
				(ReportTypes)6,
				(ReportTypes)7,
				(ReportTypes)8,
				(ReportTypes)21,
				(ReportTypes)22,
				(ReportTypes)23,
				(ReportTypes)24,
				(ReportTypes)25,
				(ReportTypes)26,
				(ReportTypes)10,
				(ReportTypes)27,
				(ReportTypes)28,
				(ReportTypes)29,
				(ReportTypes)30,
				(ReportTypes)31,
				(ReportTypes)32,
				(ReportTypes)33,
				(ReportTypes)9,
				(ReportTypes)227,
				(ReportTypes)35,
				(ReportTypes)36,
				(ReportTypes)37,
				(ReportTypes)38,
				(ReportTypes)39,
				(ReportTypes)40,
				(ReportTypes)41,
				(ReportTypes)55,
				(ReportTypes)42,
				(ReportTypes)43,
				(ReportTypes)44,
				(ReportTypes)45,
				(ReportTypes)46,
				(ReportTypes)47,
				(ReportTypes)48,
				(ReportTypes)49,
				(ReportTypes)50,
				(ReportTypes)51,
				(ReportTypes)52,
				(ReportTypes)18,
				(ReportTypes)14,
				(ReportTypes)15,
				(ReportTypes)16,
				(ReportTypes)17,
				(ReportTypes)19,
				(ReportTypes)20,
				(ReportTypes)13,
				(ReportTypes)12,
				(ReportTypes)60,
				(ReportTypes)61,
				(ReportTypes)59
			} },
			{ (ReportGroups)2, new List<ReportTypes>
			{
				(ReportTypes)76,
				(ReportTypes)77,
				(ReportTypes)78,
				(ReportTypes)79,
				(ReportTypes)80,
				(ReportTypes)81,
				(ReportTypes)82,
				(ReportTypes)53,
				(ReportTypes)54,
				(ReportTypes)62,
				(ReportTypes)63,
				(ReportTypes)59,
				(ReportTypes)66
			} },
			{ (ReportGroups)3, new List<ReportTypes>
			{
				(ReportTypes)83,
				(ReportTypes)84,
				(ReportTypes)85,
				(ReportTypes)90,
				(ReportTypes)93,
				(ReportTypes)89,
				(ReportTypes)87,
				(ReportTypes)88,
				(ReportTypes)86,
				(ReportTypes)94,
				(ReportTypes)95,
				(ReportTypes)96,
				(ReportTypes)91,
				(ReportTypes)92
			} },
			{ (ReportGroups)4, new List<ReportTypes>
			{
				(ReportTypes)129,
				(ReportTypes)130,
				(ReportTypes)131,
				(ReportTypes)132,
				(ReportTypes)133,
				(ReportTypes)134,
				(ReportTypes)135,
				(ReportTypes)97,
				(ReportTypes)98,
				(ReportTypes)99,
				(ReportTypes)100,
				(ReportTypes)101,
				(ReportTypes)209,
				(ReportTypes)207,
				(ReportTypes)102,
				(ReportTypes)125,
				(ReportTypes)126,
				(ReportTypes)127,
				(ReportTypes)128,
				(ReportTypes)103,
				(ReportTypes)104,
				(ReportTypes)105,
				(ReportTypes)106,
				(ReportTypes)107,
				(ReportTypes)108,
				(ReportTypes)109,
				(ReportTypes)110,
				(ReportTypes)111,
				(ReportTypes)112,
				(ReportTypes)113,
				(ReportTypes)114,
				(ReportTypes)116,
				(ReportTypes)117,
				(ReportTypes)118,
				(ReportTypes)119,
				(ReportTypes)120,
				(ReportTypes)121,
				(ReportTypes)115,
				(ReportTypes)122,
				(ReportTypes)136,
				(ReportTypes)137,
				(ReportTypes)123,
				(ReportTypes)124,
				(ReportTypes)56,
				(ReportTypes)64,
				(ReportTypes)59,
				(ReportTypes)69,
				(ReportTypes)67,
				(ReportTypes)72
			} },
			{ (ReportGroups)6, new List<ReportTypes>
			{
				(ReportTypes)153,
				(ReportTypes)154,
				(ReportTypes)155,
				(ReportTypes)156,
				(ReportTypes)157,
				(ReportTypes)158,
				(ReportTypes)159,
				(ReportTypes)138,
				(ReportTypes)139,
				(ReportTypes)140,
				(ReportTypes)141,
				(ReportTypes)142,
				(ReportTypes)143,
				(ReportTypes)144,
				(ReportTypes)145,
				(ReportTypes)146,
				(ReportTypes)147,
				(ReportTypes)148,
				(ReportTypes)150,
				(ReportTypes)151,
				(ReportTypes)161,
				(ReportTypes)160,
				(ReportTypes)162,
				(ReportTypes)152,
				(ReportTypes)149,
				(ReportTypes)57,
				(ReportTypes)65,
				(ReportTypes)59,
				(ReportTypes)70,
				(ReportTypes)68,
				(ReportTypes)71,
				(ReportTypes)73
			} },
			{ (ReportGroups)8, new List<ReportTypes>
			{
				(ReportTypes)209,
				(ReportTypes)203,
				(ReportTypes)204,
				(ReportTypes)205,
				(ReportTypes)211,
				(ReportTypes)200,
				(ReportTypes)201,
				(ReportTypes)206,
				(ReportTypes)212,
				(ReportTypes)202,
				(ReportTypes)207,
				(ReportTypes)208,
				(ReportTypes)213,
				(ReportTypes)58,
				(ReportTypes)75
			} },
			{ (ReportGroups)7, new List<ReportTypes>
			{
				(ReportTypes)166,
				(ReportTypes)167,
				(ReportTypes)169,
				(ReportTypes)179,
				(ReportTypes)180,
				(ReportTypes)168,
				(ReportTypes)171,
				(ReportTypes)172,
				(ReportTypes)185,
				(ReportTypes)186,
				(ReportTypes)187,
				(ReportTypes)188,
				(ReportTypes)189,
				(ReportTypes)190,
				(ReportTypes)191,
				(ReportTypes)174,
				(ReportTypes)175,
				(ReportTypes)177,
				(ReportTypes)178,
				(ReportTypes)182,
				(ReportTypes)183,
				(ReportTypes)176,
				(ReportTypes)184,
				(ReportTypes)181,
				(ReportTypes)173
			} },
			{ (ReportGroups)9, new List<ReportTypes>
			{
				(ReportTypes)196,
				(ReportTypes)197,
				(ReportTypes)192,
				(ReportTypes)195,
				(ReportTypes)193,
				(ReportTypes)194,
				(ReportTypes)198,
				(ReportTypes)74
			} },
			{ (ReportGroups)5, new List<ReportTypes>
			{
				(ReportTypes)214,
				(ReportTypes)215,
				(ReportTypes)216,
				(ReportTypes)218,
				(ReportTypes)217,
				(ReportTypes)220,
				(ReportTypes)219,
				(ReportTypes)222,
				(ReportTypes)221,
				(ReportTypes)224,
				(ReportTypes)223,
				(ReportTypes)225,
				(ReportTypes)226
			} }
		};

		/// <summary>
		/// Returns whichever matching group the dictionary enumerates first, not any ranked
		/// priority, so a type in several groups gets the group its key yields earliest. For a type
		/// in no list, FirstOrDefault returns default(ReportGroups), the value 0. The performance
		/// logger uses this value as is, so an unmapped type is reported with that default group.
		/// </summary>
		public static ReportGroups GetReportGroup(ReportTypes reportType)
		{
			return GetReportGroups(reportType).FirstOrDefault();
		}

		/// <summary>
		/// The query is deferred, so it runs again each time the result is enumerated. Each run
		/// walks every group and does a linear Contains over its list. For type 59 it yields four
		/// groups, and for an unmapped type it yields an empty sequence.
		/// </summary>
		public static IEnumerable<ReportGroups> GetReportGroups(ReportTypes reportType)
		{
			return ReportTypeGroupMappings.Where(m => m.Value.Contains(reportType)).Select(m => m.Key);
		}
	}
}
