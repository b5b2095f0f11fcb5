/*
 * Registers socket factories with the base provider when it is constructed, with one Register call
 * for each pair of identifiers. In each call the first number is an int and the second a long.
 * Only four calls pass a factory type, and each type's name ends with that call's first number:
 * F__10000273, F__10000274, F__10000064 and F__3000112. Every other call passes null as the type.
 * The four factory classes are defined next to their sockets, and each one creates one socket
 * instance.
 */
using System.Windows.Forms;
using Welroren.MDA;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;
using Welroren.MDA.MyAssistant;
using Welroren.MDA.Forms;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace MyApp
{
    /// <summary>
    /// 插座工厂静态注册器.
    /// </summary>
    public class SocketProvider : BaseSocketProvider
    {
        /// <summary>
        /// 初始化 MyApp.SocketProvider
        /// </summary> 
        public SocketProvider()
        {
            // 注册所有插座工厂 for 客户程序;
            Register(10000213,94001L,null);
            Register(10000214,94002L,null);
            Register(10000416,94003L,null);
            Register(5000519,150062L,null);
            Register(5000520,166001L,null);
            Register(5000541,150024L,null);
            Register(10000270,46126L,null);
            Register(10000271,46127L,null);
            Register(10000272,46128L,null);
            // F__10000273 creates the OrderDetails_Edit table socket, which assigns SubTotal.
            Register(10000273,90017L,typeof(F__10000273));
            Register(10000063,86001L,null);
            Register(10000144,86002L,null);
            Register(10000000,86003L,null);
            Register(10000062,86012L,null);
            Register(10000507,90010L,null);
            Register(3000022,46118L,null);
            Register(3000341,46119L,null);
            Register(5000607,154035L,null);
            Register(5000608,154193L,null);
            Register(5000802,158013L,null);
            Register(5000803,158048L,null);
            Register(5000609,154074L,null);
            Register(5000610,154207L,null);
            Register(5000379,142001L,null);
            Register(5000380,134010L,null);
            Register(5000381,134020L,null);
            Register(5000358,126001L,null);
            Register(10000220,46043L,null);
            Register(10000504,46045L,null);
            Register(5000542,150025L,null);
            Register(5000543,150033L,null);
            // F__10000274 creates the OrderBills_Edit entity socket, and F__10000064 on the next
            // line creates the Products_Edit one.
            Register(10000274,46044L,typeof(F__10000274));
            Register(10000064,46042L,typeof(F__10000064));
            Register(10000508,46046L,null);
            Register(3000111,46041L,null);
            Register(5000611,154141L,null);
            Register(5000804,158059L,null);
            Register(5000382,138001L,null);
            Register(5000383,138009L,null);
            Register(10000265,46146L,null);
            Register(10000505,46148L,null);
            Register(5000544,150051L,null);
            Register(5000547,150060L,null);
            Register(10000408,46147L,null);
            Register(10000071,46145L,null);
            Register(10000509,170001L,null);
            // F__3000112 creates the Sample1 form socket.
            Register(3000112,46144L,typeof(F__3000112));
            Register(5000737,154188L,null);
            Register(5000805,158082L,null);
            Register(5000384,138030L,null);
            Register(5000387,138038L,null);
        }
    }
}
