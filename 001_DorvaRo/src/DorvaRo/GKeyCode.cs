/*
 * Integer codes for game-defined keyboard actions, with zero meaning no key and related actions
 * grouped in separate ranges.
 */
namespace DorvaRo
{
    ///<summary>
    ///  键盘事件码  游戏可定义的键盘按键事件码
    ///</summary>
    class GKeyCode
    {
	    public const int GK_NONE = 0;

        public const int GK_ESC = 1;

        public const int GK_ENTER = 2;
        public const int GK_FUNCTION = 30;          //功能
        public const int GK_MINIMAP = 31;           //mini地图
        public const int GK_JUMP = 32;              //跳跃


        /// <summary>
        /// Skill codes run consecutively, so slot n is GK_SKILL_1 + n - 1, e.g. slot 4 is 103.
        /// </summary>
        public const int GK_SKILL_1 = 100;          //技能1
        public const int GK_SKILL_2 = 101;          //技能2
        public const int GK_SKILL_3 = 102;          //技能3
        public const int GK_SKILL_4 = 103;          //技能4
        public const int GK_SKILL_5 = 104;          //技能5
        public const int GK_SKILL_6 = 105;          //技能6
    }
}
