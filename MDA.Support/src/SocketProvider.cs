/*
 * Builds this support assembly's registration table: the constructor makes one base.Register call
 * per entry, each passing two integers and either null or a factory type. The typed entries name a
 * BaseSocketFactory subclass, for example F__276908, whose Create returns the user-role assignment
 * form. In every typed entry the first integer equals the numeric suffix of the factory class
 * name. Adding a factory therefore means adding its class and a matching Register line here.
 */
using Welroren.MDA;
using Welroren.MDA.Base;

namespace MDA.Support
{
public class SocketProvider : BaseSocketProvider
{
	/// <summary>
	/// All registrations run in the constructor, so they are in place once an instance exists.
	/// Entries that pass null supply no factory type.
	/// </summary>
	public SocketProvider()
	{
		base.Register(77275,45621,null);

		base.Register(182845,45632,null);

		base.Register(77236,45618,null);

		base.Register(77237,45619,null);

		base.Register(328569,45643,null);

		base.Register(77261,45620,null);

		base.Register(77292,45622,null);

		base.Register(77293,45623,null);

		base.Register(77300,45624,null);

		base.Register(329080,45644,null);

		base.Register(329084,45645,null);

		base.Register(157889,45629,null);

		base.Register(293749,45641,null);

		base.Register(328241,45642,null);

		base.Register(157891,45630,null);

		base.Register(77309,45625,null);

		base.Register(276768,45634,null);

		base.Register(173198,45631,null);

		base.Register(276772,45635,null);

		base.Register(273185,45633,null);

		base.Register(336434,45647,null);

		base.Register(350268,45648,null);

		base.Register(336292,45646,null);

		base.Register(350642,45649,null);

		base.Register(279158,45638,null);

		base.Register(278849,45637,null);

		base.Register(77321,45626,null);

		base.Register(113686,45627,null);

		base.Register(276774,45636,null);

		base.Register(2500141,45652,null);

		base.Register(351193,45650,null);

		base.Register(351291,45651,null);

		base.Register(280752,45639,null);

		base.Register(113687,45628,null);

		base.Register(281960,45640,null);

		base.Register(2500264,45653,null);

		// From here on some entries name a factory type; keep the first integer equal to the class
		// name's suffix, as 16294 is to F__16294.
		base.Register(16294,45849,typeof(MDA.Support.F__16294));

		base.Register(293294,45862,typeof(MDA.Support.F__293294));

		base.Register(2005388,45868,null);

		base.Register(158104,45853,typeof(MDA.Support.F__158104));

		base.Register(108505,45852,null);

		base.Register(172695,45854,typeof(MDA.Support.F__172695));

		base.Register(276769,45856,null);

		base.Register(350405,45865,typeof(MDA.Support.F__350405));

		base.Register(336369,45864,typeof(MDA.Support.F__336369));

		base.Register(350636,45866,null);

		base.Register(279096,45859,null);

		base.Register(278850,45858,typeof(MDA.Support.F__278850));

		base.Register(16131,45848,typeof(MDA.Support.F__16131));

		base.Register(284910,45861,null);

		base.Register(2500143,45869,typeof(MDA.Support.F__2500143));

		base.Register(351278,45867,null);

		base.Register(283646,45860,typeof(MDA.Support.F__283646));

		base.Register(276902,45857,typeof(MDA.Support.F__276902));

		base.Register(215393,45855,typeof(MDA.Support.F__215393));

		base.Register(293751,45863,typeof(MDA.Support.F__293751));

		base.Register(107206,45850,typeof(MDA.Support.F__107206));

		base.Register(107517,45851,typeof(MDA.Support.F__107517));

		base.Register(81,45847,null);

		base.Register(107200,45597,null);

		base.Register(91955,45595,typeof(MDA.Support.F__91955));

		base.Register(211020,45601,null);

		base.Register(211152,45602,null);

		base.Register(294143,45612,null);

		base.Register(293296,45610,null);

		base.Register(164685,45599,typeof(MDA.Support.F__164685));

		base.Register(173202,45600,typeof(MDA.Support.F__173202));

		base.Register(276771,45604,null);

		base.Register(273191,45603,typeof(MDA.Support.F__273191));

		base.Register(350501,45614,null);

		base.Register(336370,45613,null);

		base.Register(350637,45615,null);

		base.Register(279098,45607,null);

		base.Register(279094,45606,null);

		base.Register(101763,45596,null);

		base.Register(284912,45609,null);

		base.Register(2500144,45617,null);

		base.Register(351280,45616,null);

		base.Register(283651,45608,null);

		// Ties 276908 to F__276908, the factory whose Create returns a new
		// mymda_UserRole_Assign__Form.
		base.Register(276908,45605,typeof(MDA.Support.F__276908));

		base.Register(293805,45611,null);

		base.Register(2906001,45870,typeof(MDA.Support.F__2906001));

		base.Register(107519,45598,null);

	}
}
}
