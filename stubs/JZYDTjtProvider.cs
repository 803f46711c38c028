// Stand-in for JZYDTjt.JZYDTjtProvider (the development-curve module, not available here):
// SetContainer is the one call VELVEMEX makes; this stand-in shows nothing in the container.
using System.Windows.Forms;

namespace JZYDTjt
{
    public class JZYDTjtProvider
    {
        /// <summary>
        /// 把开发曲线放进容器（替身：不放任何东西）
        /// </summary>
        public void SetContainer(Control container)
        {
        }
    }
}
