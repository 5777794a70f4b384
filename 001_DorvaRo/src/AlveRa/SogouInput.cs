/*
 * Wraps the native mjsogou input-method library for a Unity game and holds the integer codes that
 * library expects. InitInputSDK runs first: it calls sogou_setup and then opens the dictionaries.
 * SetInputMode then records the input type in _IMEType and sends a packed mode to the library;
 * both of these act only on Android. GetWords, PageDown, PageUp, Associate and AssociateInput
 * drive the native engine and then call GetCandidates, which copies the native candidate buffer
 * into managed bytes and decodes it through SplitCandidates and UnCompressString. The static
 * helpers pack and unpack modes, with the keyboard type in bits 16 to 23 and the input type in the
 * low byte.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace AlveRa
{
    /// <summary>
    /// Native entry points bind to the library named mjsogou on first call. The one instance
    /// method, setMode, reads no instance state; everything else is static.
    /// </summary>
    internal class SogouInput
    {
        /// <summary>
        /// InitInputSDK calls this before sogou_Open.
        /// </summary>
        [DllImport("mjsogou")]
        private static extern void sogou_setup();
        [DllImport("mjsogou")]
        private static extern int sogou_setHardHBEnable(bool benable);
        [DllImport("mjsogou")]
        private static extern int sogou_setMode(int mode);
        /// <summary>
        /// GetWords, PageDown and PageUp send key codes here with a flag from
        /// getKeyboardStateOfIMEType, and they ignore the return value.
        /// </summary>
        [DllImport("mjsogou")]
        private static extern int sogou_handleInput(uint code, uint textCodeOfKey, uint flag);
        [DllImport("mjsogou")]
        private static extern void sogou_saveUserDict();

        [DllImport("mjsogou")]
        public static extern void sogou_reset();
        /// <summary>
        /// Each path goes over as a char array plus its length in chars; the Open wrapper supplies
        /// both.
        /// </summary>
        [DllImport("mjsogou")]
        private static extern int sogou_Open(Char[] sysdict_path, int sysdict_pathlength, Char[] userdict_path, int userdict_pathlength, Char[] celldict_path, int celldict_pathlength);
        [DllImport("mjsogou")]
        private static extern int sogou_associate(Char[] word, uint func_id);
        /// <summary>
        /// GetCandidates uses output as the address of the candidate buffer and the return value as
        /// the number of candidates to decode.
        /// </summary>
        [DllImport("mjsogou")]
        private static extern int sogou_getCandidates(ref int output, int maxCandLength, int maxCands, int type);



        public static int CANDIDATES_CAPACITY = 64;

        public static int MAX_CANDS = 32;

        public static int MAX_CODES = 32;

        public static int MAX_CODE_LENGTH = 16;

        /// <summary>
        /// GetCandidates passes this to the native call as the maximum candidate length.
        /// </summary>
        public static int MAX_WORD_LENGTH = 64;

        public static int MAX_COMPOSING_LENGTH = 1024;

        public static int MAX_COMMITPINYIN_LENGTH = 1024;

        public static int MAX_HW_MARKED_PINYIN_LENGTH = 37;

        public static int MAX_TONE_LENGTH = 7;

        public static int MAX_SLIDE_INPUT_LENGTH = 8;

        public static int IME_KEYBOARD_MIN = 1;

        public static int IME_KEYBOARDS = 2;

        /// <summary>
        /// With IME_OFFSET_KEYBOARD at 16 this is 0xFF0000, the bits getKeyboardType extracts.
        /// IME_OFFSET_KEYBOARD is a const, so its value is available here even though it is
        /// declared further down.
        /// </summary>
        public static int IME_KEYBOARD_MASK = 255 << IME_OFFSET_KEYBOARD;

        /// <summary>
        /// The order matches type values from IME_TYPE_MIN upward: index i is type i - 2, so "EDIT"
        /// is -2, "PY" is 2 and "VOICE" is 7. getIMETypeByName and getIMETypeByIndex rely on this
        /// order.
        /// </summary>
        public static string[] IME_NAMES = new string[] { "EDIT", "12", "AB", "EN", "PY", "BH", "HW", "HWFULL", "WUBI", "VOICE" };

        // 输入模式，已除键盘
        public static int IME_TYPE_MIN = -2;

        public static int IME_TYPE_EDIT = -2;

        public static int IME_TYPE_DIGIT = -1;

        public static int IME_TYPE_RAW = 0;

        public static int IME_TYPE_ENGLISH = 1;

        public static int IME_TYPE_PINYIN = 2;

        public static int IME_TYPE_BIHUA = 3;

        public static int IME_TYPE_HANDWRITING = 4;

        public static int IME_TYPE_HANDWRITING_FULLSCREEN = 5;

        public static int IME_TYPE_WUBI = 6;

        public static int IME_TYPE_VOICE = 7;

        /// <summary>
        /// This equals IME_TYPE_MASK, which is also what getIMEType returns for any mode whose low
        /// byte is all ones.
        /// </summary>
        public static int IME_TYPE_NONE = 0xff;

        public static int IME_TYPE_MASK = 255;

        /// <summary>
        /// These values are shifted left by IME_OFFSET_KEYBOARD to form the keyboard part of a
        /// mode. The SP variants are numbered 4 for QWERTY and 5 for phone, not in declaration
        /// order.
        /// </summary>
        public enum KeyBoard_type
        {
            IME_KEYBOARD_ANY = 0,
            IME_KEYBOARD_PHONE = 1,
            IME_KEYBOARD_QWERTY = 2,
            IME_KEYBOARD_COMPACT_QWERTY = 3,
            IME_KEYBOARD_SP_PHONE = 5,
            IME_KEYBOARD_SP_QWERTY = 4

        };

        public static int TOTAL_IME_NUM = 3;

        /// <summary>
        /// In a packed mode the keyboard type sits at bit 16 and up and the input type in the low
        /// byte. IME_MODE_RAW is 0, and IME_MODE_PY_QWERTY is 2 &lt;&lt; 16 | 2 = 0x20002 (131074).
        /// </summary>
        public static int IME_MODE_RAW = (int)KeyBoard_type.IME_KEYBOARD_ANY << IME_OFFSET_KEYBOARD | IME_TYPE_RAW;

        public static int IME_MODE_PY_QWERTY = (int)KeyBoard_type.IME_KEYBOARD_QWERTY << IME_OFFSET_KEYBOARD | IME_TYPE_PINYIN;

        public static int IME_MODE_PY_PHONE = (int)KeyBoard_type.IME_KEYBOARD_PHONE << IME_OFFSET_KEYBOARD | IME_TYPE_PINYIN;

        public static int IME_MODE_EN_QWERTY = (int)KeyBoard_type.IME_KEYBOARD_QWERTY << IME_OFFSET_KEYBOARD | IME_TYPE_ENGLISH;

        public static int IME_MODE_EN_PHONE = (int)KeyBoard_type.IME_KEYBOARD_PHONE << IME_OFFSET_KEYBOARD | IME_TYPE_ENGLISH;

        public static int IME_MODE_BIHUA_PHONE = (int)KeyBoard_type.IME_KEYBOARD_PHONE << IME_OFFSET_KEYBOARD | IME_TYPE_BIHUA;

        /// <summary>
        /// IME_MODE_SP_PHONE is 5 &lt;&lt; 16 | 2 = 0x50002 and IME_MODE_SP_QWERTY is 0x40002; both
        /// keep pinyin as the input type.
        /// </summary>
        public static int IME_MODE_SP_PHONE = (int)KeyBoard_type.IME_KEYBOARD_SP_PHONE << IME_OFFSET_KEYBOARD | IME_TYPE_PINYIN;

        public static int IME_MODE_SP_QWERTY = (int)KeyBoard_type.IME_KEYBOARD_SP_QWERTY << IME_OFFSET_KEYBOARD | IME_TYPE_PINYIN;

        /// <summary>
        /// These bound getNextIMEType's cycling: Latin types run 0..1 and Chinese types 2..4.
        /// Handwriting fullscreen (5) and the later types fall outside both ranges.
        /// </summary>
        private static int IME_TYPE_LATIN_START = IME_TYPE_RAW;

        private static int IME_TYPE_LATIN_END = IME_TYPE_ENGLISH;

        private static int IME_TYPE_CHINESE_START = IME_TYPE_PINYIN;

        private static int IME_TYPE_CHINESE_END = IME_TYPE_HANDWRITING;

        /// <summary>
        /// convertDictTypeToAssociationType casts plain ints to this enum.
        /// </summary>
        public enum CandDicType
        {
            IME_CAND_DICT_TYPE_NONE = 0,                  // 未选中
            IME_CAND_DICT_TYPE_SYS = 1,                   // 静态词库
            IME_CAND_DICT_TYPE_SYS_USER = 2,              // 静态词库用户词典 废弃，实际默认为静态词库用户词典
            IME_CAND_DICT_TYPE_SMILE = 3,                 // 笑脸词库
            IME_CAND_DICT_TYPE_HYBRID = 4,                // 混打词库
            IME_CAND_DICT_TYPE_USER = 5,                  // 用户动态词典
            IME_CAND_DICT_TYPE_CORRECT = 6,               // 容错词典
            IME_CAND_DICT_TYPE_CELL = 7,                  // 系统细胞词典
            IME_CAND_DICT_TYPE_CONTACTS = 8,              // 联系人词典
            IME_CAND_DICT_TYPE_SENTENCE = 9,              // 句子
            IME_CAND_DICT_TYPE_CLOUD = 10,                // 云拼
            IME_CAND_DICT_TYPE_USER_USER = 11,            // 用户词典
            IME_CAND_DICT_TYPE_EX_USER = 12,              // 扩展词典
            IME_CAND_DICT_TYPE_TR_USER = 13,              // 繁体词典
            IME_CAND_DICT_TYPE_PERSON_USER = 14,          // 姓名模式下的用户词典
            IME_CAND_DICT_TYPE_PY_USR_BIGRAM = 15,        // 拼音支持联想+用户词典+拼音支持联想
            IME_CAND_DICT_TYPE_PY_UM = 16,                // 标准用户动态词典
            IME_CAND_DICT_TYPE_PY_UM_SYS_USR = 17,        // 老的静态用户词典
            IME_CAND_DICT_TYPE_PY_UM_USR = 18,            // 标准用户动态词典
            IME_CAND_DICT_TYPE_PY_SYS_BIGRAM = 19,        // 拼音支持联想+静态词典+拼音支持联想
            IME_CAND_DICT_TYPE_PY_SPLIT_INPUT = 20,       // 拼音增强
            IME_CAND_DICT_TYPE_PY_USR_JP = 21,            // 日本用户词典
            IME_CAND_DICT_TYPE_PY_USR_PRED_BIGRAM = 22,   // 预测拼音支持联想+关联模型+拼音支持联想
            IME_CAND_DICT_TYPE_PY_SYS_PRED_BIGRAM = 23,   // 预测拼音支持联想+关联模型+拼音支持联想
            IME_CAND_DICT_TYPE_PIC = 24,                  // 图片词典
            IME_CAND_DICT_TYPE_PIC_USER = 25,             // 图片用户词典
            IME_CAND_DICT_TYPE_SMILE_USER = 26,           // 笑脸用户词典
            IME_CAND_DICT_TYPE_PIC_ASSOC = 27,            // 图片联想词典
            IME_CAND_DICT_TYPE_PIC_ASSOC_USER = 28,       // 图片联想用户词典
            IME_CAND_DICT_TYPE_SMILE_ASSOC_USER_DICT = 29,// 笑脸联想用户词典
            IME_CAND_DICT_TYPE_OTHER_DEV_DICT = 30,       // 跨设备词典
            IME_CAND_DICT_TYPE_MAX = 31,                  // 最大值，用于断言
    };

        /// <summary>
        /// Maps six dictionary types to single-bit flags (1, 2, 4, 8, 16, 32), so the results can
        /// be ORed into one mask. Every other value, including ints outside the enum, returns 0.
        /// For example, 19 (PY_SYS_BIGRAM) gives 8.
        /// </summary>
        public static int convertDictTypeToAssociationType(int dictType)
        {
            CandDicType candType = (CandDicType)dictType;
            switch (candType)
            {
                case CandDicType.IME_CAND_DICT_TYPE_PY_SYS_PRED_BIGRAM:
                    return 1;
                case CandDicType.IME_CAND_DICT_TYPE_USER:
                    return 2;
                case CandDicType.IME_CAND_DICT_TYPE_SYS:
                    return 4;
                case CandDicType.IME_CAND_DICT_TYPE_PY_SYS_BIGRAM:
                    return 8;
                case CandDicType.IME_CAND_DICT_TYPE_PY_USR_PRED_BIGRAM:
                    return 16;
                case CandDicType.IME_CAND_DICT_TYPE_PY_USR_BIGRAM:
                    return 32;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// These are single-bit flags. GetCandidates also receives IME_CANDIDATE_WORD (2) or
        /// IME_CANDIDATE_CODE (4) as its type argument.
        /// </summary>
        public static int IME_COMPOSING_TEXT = 1;

        public static int IME_CANDIDATE_WORD = 2;

        public static int IME_CANDIDATE_CODE = 4;

        public static int IME_COMMITTED_TEXT = 8;

        public static int IME_CANDIDATE_PAGE = 16;

        public static int IME_LAST_PAGE = 32;

        public static int IME_FIRST_PAGE = 64;

        /// <summary>
        /// The combined masks work out as follows: IME_COMPOSING_DONE is 1 | 2 | 4 | 64 = 71,
        /// IME_COMMITTED_DONE is 1 | 2 | 4 | 8 = 15, IME_PAGE_CHANGED is 16 | 2 = 18, and
        /// IME_ASSOCIATE_DONE equals 71.
        /// </summary>
        public static int IME_COMPOSING_DONE = (IME_COMPOSING_TEXT | IME_CANDIDATE_WORD | IME_CANDIDATE_CODE | IME_FIRST_PAGE);

        public static int IME_COMMITTED_DONE = (IME_COMPOSING_TEXT | IME_CANDIDATE_WORD | IME_CANDIDATE_CODE | IME_COMMITTED_TEXT);

        public static int IME_PAGE_CHANGED = (IME_CANDIDATE_PAGE | IME_CANDIDATE_WORD);

        public static int IME_ASSOCIATE_DONE = (IME_COMPOSING_DONE);

        public static int IME_CAND_INFO_NONE = 0;

        public static int IME_CAND_INFO_DICT_TYPE = 1;

        public static int IME_CAND_INFO_LAST_COMMITED_WORD = 2;

        public static int IME_CAND_INFO_IS_CHINESE_ASSOCIATION = 3;

        public static int IME_CAND_INFO_IS_PERSON_NAME = 4;

        public static int IME_CAND_INFO_IS_HIGHLIGHT_WORD = 5;

        public static int IME_CAND_INFO_IS_CORRECT_WORD = 6;

        public static int IME_CORRECT_INFO_COMPOSING = 0;

        public static int IME_CORRECT_INFO_INPUT = 1;

        public static int IME_CORRECT_INFO_COMPOSING_MADE = 2;

        /// <summary>
        /// The parameter codes skip 11 to 13.
        /// </summary>
        public static int IME_PARAM_NONE = 0;

        public static int IME_PARAM_ENCODING = 1;

        public static int IME_PARAM_FUZZY = 2;

        public static int IME_PARAM_PREDICTION = 3;

        public static int IME_PARAM_LATIN_SORT = 4;

        public static int IME_PARAM_EDITING = 5;

        public static int IME_PARAM_ENABLE_CHT = 6;

        public static int IME_PARAM_JIANPIN = 7;

        public static int IME_PARAM_CAPSLOCK = 8;

        public static int IME_PARAM_SENTENCE = 9;

        public static int IME_PARAM_CLOUD = 10;

        public static int IME_PARAM_HYBRID_MODE = 14;

        public static int IME_PARAM_RARE_WORDS_SHOW = 15;

        public static int IME_PARAM_PERSON_NAME_MODE = 16;

        public static int IME_PARAM_CONTEXT_AWARE_ADJUST = 17;

        public static int IME_PARAM_LOAD_DUALISTICDICT = 18;

        public static int IME_PARAM_QWERTY_CORRECT = 19 ;

        public static int IME_PARAM_PHONE_CORRECT = 20;

        public static int IME_PARAM_PREDICTION_PINYIN = 21;

        public static int IME_PARAM_NAME_INDEFITY_SWITCH = 22;

        public static int IME_PARAM_LOAD_EXT_DICT = 23;

        public static int IME_PARAM_URL_EMAIL_MODE = 24;

        public static int IME_PARAM_QQ_OR_WEIXIN = 25;

        public static int IME_PARAM_INSTANT_MSG = 26;

        public static int IME_PARAM_PHONE_KEYBOARD_APOSTROPHE = 27;

        public static int IME_PARAM_ZHANLIAN_FIRST_SCREEN_CAND_NUM = 28;

        public static int IME_PARAM_SHUT_DOWN_USER_DATA = 29;

        public static int IME_PARAM_PY_IN_WUBI = 30;

        public static int IME_PARAM_CONTACT_IN_DICT = 31;

        public static int IME_PARAM_DEFAULT_ASSOCIATE_OPEN = 32;

        public static int IME_PARAM_EMOJI_ENABLE = 33;

        public static int IME_INFO_CURSOR_POSITION = 1;

        public static int IME_INFO_COMMITTED_LENGTH = 2;

        public static int IME_INFO_CURSOR_LFET_CHAR = 3;

        public static int IME_INFO_LFET_APOSTROPHE = 4;

        public static int IME_INFO_OFFSET_INPUT_LENGTH = 5;

        public static int IME_INFO_SELECT_OFFSET_LENGTH = 6;

        public static int IME_INFO_COMPOSING_LENGTH = 7;

        public static int IME_INFO_INPUT_SELECT_OFFSET_LENGTH = 8;

        public static int IME_INFO_LAST_BACKSPACE_CHARACTER_INPUT_MODE = 9;

        public static int IME_INFO_SLIDE_INPUT_LENGTH = 10;

        public static int IME_INFO_FILTER_DETERMINED = 11;

        public static int IME_INFO_ASSOCIATE_EMAIL_SUFFIX = 12;

        public static int IME_INFO_CAN_SHOW_FLOAT_CANDIDATE_CODE = 13;

        public static int IME_PREDICTION_NONE = 0;

        public static int IME_PREDICTION_ONCE = 1;

        public static int IME_PREDICTION_UNLIMITED = -1;

        public static int IME_COMMIT_ORIGIN = 0;

        public static int IME_COMMIT_DEFAULT = 1;

        public static int IME_COMMIT_DIGITS = 2;

        public static int IME_ARC_MATCH_TYPE = 0;

        public static int IME_ZUCI_TYPE = 1;

        /// <summary>
        /// getKeyboardStateOfIMEType picks one of these super states and sends it as the flag to
        /// sogou_handleInput. -1 becomes 0xFFFFFFFF after the uint cast.
        /// </summary>
        public static int IME_SUPER_RAW_STATE = -1;

        public static int IME_SUPER_CHINESE_STATE = 0;

        public static int IME_SUPER_ENGLISH_STATE = 1;

        public static int IME_SUPER_DIGIT_STATE = 2;

        public static int IME_SUPER_SYMBOL_STATE = 3;

        public static int IME_SUPER_SLIDE_STATE = 4;

        public static int FILTER_CATEGORY_PY = 0;

        public static int FILTER_CATEGORY_BH = 1;

        public static int FILTER_CATEGORY_EN = 2;

        public static int FILTER_CATEGORY_DIGIT = 3;

        public static int IME_CORE_INFO_IS_SINGLE_WORD_USER = 0;

        public static int IME_CORE_INFO_PSEUDO_TIME = 1;

        public static int IME_CORE_INFO_WRITE_BACK_TIME = 2;

        public static int IME_CORE_INFO_SENTENCE_STATE = 3;

        public static int IME_CORE_INFO_HAVE_CORE_MIJI = 4;

        public static int IME_SER_DATA_PY = 0;

        public static int IME_SER_DATA_BH = 1;

        public static int IME_SER_DATA_BOTH = 2;

        public static int EXPRESSION_ASSOCIATION_MAX_NUM = 3;

        /// <summary>
        /// These special codes go in the code argument of sogou_handleInput with 0 as
        /// textCodeOfKey. GetWords sends KEYCODE_REFRESH before each character.
        /// </summary>
        public static uint KEYCODE_REFRESH = 0xffffff02;

        public static uint KEYCODE_LEFT = 0xf170;

        public static uint KEYCODE_RIGHT = 0xf171;

        public static uint KEYCODE_UP = 0xf172;

        public static uint KEYCODE_DOWN = 0xf173;

        public static uint KEYCODE_JUMP = 0xffffff31;

        public static uint KEYCODE_PAGEUP = 0xffffff21;

        /// <summary>
        /// PageDown sends this code, and PageUp sends KEYCODE_PAGEUP.
        /// </summary>
        public static uint KEYCDDE_PAGEDOWN = 0xffffff22;

        public static uint KEYCODE_FIRSTPAGE = 0xffffff23;

        /// <summary>
        /// This is the bit position of the keyboard type inside a packed mode: makeIMEMode shifts
        /// left by it and getKeyboardType shifts right by it.
        /// </summary>
        private const int IME_OFFSET_KEYBOARD = 16;

        /// <summary>
        /// Forwards the mode to the library only when isPredictionOn accepts it, that is, when its
        /// low 16 bits are above IME_TYPE_RAW and not IME_TYPE_VOICE. Otherwise it skips the native
        /// call and returns 0. Example: 0x20002 keeps 2 and is sent, while 0x20007 keeps 7 and is
        /// not.
        /// </summary>
        public int setMode(int mode)
        {
            return isPredictionOn(mode) ? sogou_setMode(mode) : 0;
        }

        /// <summary>
        /// Converts each path to a char array with its char count. The system dictionary path is
        /// also passed as the third (cell dictionary) argument. A null path throws before any
        /// native call.
        /// </summary>
        static int Open(string sysDictPath, string userDictPath)
        {
            return sogou_Open(sysDictPath.ToCharArray(), sysDictPath.Length,
                userDictPath.ToCharArray(), userDictPath.Length,
                sysDictPath.ToCharArray(), sysDictPath.Length);
        }

        /// <summary>
        /// Asks the library for up to MAX_CANDS candidates of the given type, then copies a fixed
        /// block of bytes from the returned address whatever the count is. The native return value
        /// is used as the number of records to decode and is returned unchanged.
        /// </summary>
        public static int GetCandidates(out List<string> output, int type)
        {
            int ptr = 0;
            int ret = sogou_getCandidates(ref ptr, MAX_WORD_LENGTH, MAX_CANDS, type);
            IntPtr cdtsPtr = new IntPtr(ptr);
            // The block is MAX_CANDS * (CANDIDATES_CAPACITY + 1) * 2 = 32 * 65 * 2 = 4160 bytes.
            byte[] cdtsByte = new byte[MAX_CANDS * (CANDIDATES_CAPACITY + 1) * 2];
            Marshal.Copy(cdtsPtr, cdtsByte, 0, cdtsByte.Length);
            string hex = string.Empty;
            foreach (byte item in cdtsByte)
            {
                hex += item.ToString("x2");
            }
            output = SplitCandidates(cdtsByte, ret);
            return ret;
        }

        /// <summary>
        /// 解析所有候选词
        /// </summary>
        /// <param name="data"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        static List<string> SplitCandidates(byte[] data, int count)
        {
            // Walks count records laid out back to back. Each record has a 2-byte header whose
            // first byte gives the length in UTF-16 units, then the text, then 8 trailing bytes. A
            // count of zero or less returns an empty list.
            int i = 0;
            string str = string.Empty;
            List<string> output = new List<string>();
            int start = 0;
            int offset = 0;
            while (i < count)
            {
                string cand = UnCompressString(data, start);
                if (cand != null)
                {
                    // The step is length * 2 + 2 + 8, so a 2-unit word advances start by 14 bytes
                    // and an empty record advances it by 10.
                    offset = cand.Length * 2 + 2 + 8;
                    output.Add(cand);
                    str += cand;
                    str += ",";
                }
                else
                    output.Add(string.Empty);


                i++;
                start += offset;
            }
            // Logs every candidate followed by a comma, e.g. "a,b,".
            Debug.Log("strAb " + str);
            return output;
        }

        /// <summary>
        /// 解析候选词
        /// </summary>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        static string UnCompressString(byte[] data, int start)
        {
            // The length comes from a single byte, so at most 255 units are decoded. 8 >> 2 is 2,
            // which skips the 2-byte header to reach the text.
            int len = data[start];
            start += 8 >> 2;
            string str = string.Empty;
            if (len > 0)
            {
                // Copies len * 2 bytes and decodes them as little-endian UTF-16. A length of 0
                // returns an empty string, not null. A record that runs past the end of data makes
                // Array.Copy throw.
                byte[] barrStr = new byte[len * 2];
                Array.Copy(data, start, barrStr, 0, len * 2);
                str += System.Text.Encoding.Unicode.GetString(barrStr);
            }

            return str;
        }
        
        /// <summary>
        /// On Android, calls sogou_setup, opens the dictionaries from dictPath and userInput, turns
        /// off the hard HB setting and saves the user dictionary, logging each native result. On
        /// other platforms it makes no native call.
        /// </summary>
        public static void InitInputSDK(string dictPath, string userInput)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                sogou_setup();
                int openResult = 0;
                openResult = Open(dictPath, userInput);//初始化
                Debug.Log("Input SDK Open " + openResult);
                openResult = sogou_setHardHBEnable(false);
                Debug.Log("Input SDK sogou_setHardHBEnable " + openResult);
                sogou_saveUserDict();
            }
        }

        /// <summary>
        /// Stores imeType in _IMEType, which GetWords, PageDown and PageUp turn into their
        /// handleInput flag. It then sends makeIMEMode(kbdType, imeType) straight to sogou_setMode,
        /// without the isPredictionOn filter that setMode applies. The default kbdType 2 is
        /// IME_KEYBOARD_QWERTY, so pinyin gives 0x20002. Off Android neither step happens and
        /// _IMEType keeps its value.
        /// </summary>
        public static void SetInputMode(int imeType, int kbdType = 2)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                _IMEType = imeType;
                int imeMode = makeIMEMode(kbdType, imeType);
                Debug.Log("Input SDK makeIMEMode " + imeMode);
                int imeSetMode = sogou_setMode(imeMode);//设置模式
                Debug.Log("Input SDK sogou_setMode " + imeSetMode);
            }
        }

        /// <summary>
        /// Reads candidates with type IME_CANDIDATE_CODE (4) and sends no input first, so it
        /// reports whatever state earlier calls left in the engine.
        /// </summary>
        public static List<string> AssociateInput()
        {
            List<string> res = null;
            GetCandidates(out res, IME_CANDIDATE_CODE);
            return res;
        }

        /// <summary>
        /// Starts as 0 (IME_TYPE_RAW), which getKeyboardStateOfIMEType maps to 0xFFFFFFFF until
        /// SetInputMode changes it.
        /// </summary>
        static int _IMEType = 0;

        /// <summary>
        /// Clears the engine with sogou_reset. For every char it sends KEYCODE_REFRESH and then the
        /// char as both key code and text code, with the flag derived from _IMEType. Afterwards it
        /// reads IME_CANDIDATE_WORD candidates. Each char is widened to uint, so "ni" sends 110 and
        /// then 105. An empty string still resets and reads candidates, and a null string throws
        /// after the reset.
        /// </summary>
        public static List<string> GetWords(string inputStr)
        {
            sogou_reset();
            List<string> res = null;
            foreach (Char c in inputStr)
            {
                sogou_handleInput(KEYCODE_REFRESH, 0, getKeyboardStateOfIMEType(_IMEType));
                sogou_handleInput(c, c, getKeyboardStateOfIMEType(_IMEType));
            }
            GetCandidates(out res, IME_CANDIDATE_WORD);
            return res;
        }

        /// <summary>
        /// Sends the page-down key without a reset, so it acts on the engine state left by earlier
        /// calls, then reads the word candidates again.
        /// </summary>
        public static List<string> PageDown()
        {
            List<string> res = null;
            sogou_handleInput(KEYCDDE_PAGEDOWN, 0, getKeyboardStateOfIMEType(_IMEType));
            GetCandidates(out res, IME_CANDIDATE_WORD);
            return res;
        }

        /// <summary>
        /// Mirrors PageDown with the page-up key code.
        /// </summary>
        public static List<string> PageUp()
        {
            List<string> res = null;
            sogou_handleInput(KEYCODE_PAGEUP, 0, getKeyboardStateOfIMEType(_IMEType));
            GetCandidates(out res, IME_CANDIDATE_WORD);
            return res;
        }

        /// <summary>
        /// Passes the selected word as a char array with func_id 0 and no length, ignores the
        /// native return value, then reads IME_CANDIDATE_WORD candidates.
        /// </summary>
        public static List<string> Associate(string selectWord)
        {
            sogou_associate(selectWord.ToCharArray(), 0);
            List<string> res;
            GetCandidates(out res, IME_CANDIDATE_WORD);
            return res;
        }


        /// <summary>
        /// Shifts kbdType to bit 16 and ORs in imeType, so makeIMEMode(1, 2) is 0x10002. A negative
        /// imeType sets every high bit: makeIMEMode(2, -1) is -1, and the keyboard part is lost.
        /// </summary>
        public static int makeIMEMode(int kbdType, int imeType)
        {
            return kbdType << IME_OFFSET_KEYBOARD | imeType;
        }

        /// <summary>
        /// Keeps the low-byte type of imeMode and replaces its keyboard. Example:
        /// makeIMEModeByKeyboard(1, 0x20002) gives 0x10002.
        /// </summary>
        public static int makeIMEModeByKeyboard(int kbdType, int imeMode)
        {
            return makeIMEMode(kbdType, getIMEType(imeMode));
        }

        /// <summary>
        /// Keeps the keyboard of imeMode and replaces its type. Example: makeIMEModeByIME(1,
        /// 0x20002) gives 0x20001.
        /// </summary>
        public static int makeIMEModeByIME(int imeType, int imeMode)
        {
            return makeIMEMode(getKeyboardType(imeMode), imeType);
        }

        /// <summary>
        /// Masks bits 16 to 23 and shifts them down, dropping bits above 23. Example: 0x50002 gives
        /// 5 (IME_KEYBOARD_SP_PHONE), and -1 gives 255.
        /// </summary>
        public static int getKeyboardType(int mode)
        {
            return (mode & IME_KEYBOARD_MASK) >> IME_OFFSET_KEYBOARD;
        }

        /// <summary>
        /// Phone and SP phone (1 and 5) both count as phone keyboards. isQwertyKeyboard likewise
        /// accepts 2 and 4, and isSpKeyboard accepts 4 and 5.
        /// </summary>
        public static bool isPhoneKeyboard(int mode)
        {
            return getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_PHONE
                || getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_SP_PHONE;
        }

        public static bool isQwertyKeyboard(int mode)
        {
            return getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_QWERTY
                || getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_SP_QWERTY;
        }

        public static bool isSpKeyboard(int mode)
        {
            return getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_SP_PHONE
                || getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_SP_QWERTY;
        }

        public static bool isCompactQwertyKeyboard(int mode)
        {
            return getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_COMPACT_QWERTY;
        }

        public static bool isAnyKeyboard(int mode)
        {
            return getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_ANY;
        }

        /// <summary>
        /// Unlike isEnableSlideInput, this takes a bare input type, so a packed mode such as
        /// 0x20002 must first go through getIMEType.
        /// </summary>
        public static bool isEnableSlideCursor(int type)
        {
            return type == IME_TYPE_PINYIN
                || type == IME_TYPE_ENGLISH
                || type == IME_TYPE_RAW
                || type == IME_TYPE_BIHUA
                || type == IME_TYPE_DIGIT;
        }

        /// <summary>
        /// Requires pinyin with the plain QWERTY or phone keyboard; the SP keyboards (4 and 5) and
        /// compact QWERTY return false. Example: 0x20002 is true and 0x40002 is false.
        /// </summary>
        public static bool isEnableSlideInput(int mode)
        {
            return (getIMEType(mode) == IME_TYPE_PINYIN)
                && (getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_QWERTY
                    || getKeyboardType(mode) == (int)KeyBoard_type.IME_KEYBOARD_PHONE);
        }

        /// <summary>
        /// Keeps the low byte, so 0x20002 gives 2, and a mode built from a negative type gives 255.
        /// </summary>
        public static int getIMEType(int mode)
        {
            return mode & IME_TYPE_MASK;
        }

        /// <summary>
        /// Masks to the low 16 bits so that packed modes and bare types both pass. The result is
        /// false when the masked value is 0 or 7. Negative types such as -1 mask to 0xFFFF and
        /// return true.
        /// </summary>
        public static bool isPredictionOn(int type)
        {
            type = 0xffff & type;
            return type > IME_TYPE_RAW && type != IME_TYPE_VOICE;
        }

        /// <summary>
        /// True for IME_TYPE_RAW and above, so among the named types only EDIT (-2) and DIGIT (-1)
        /// are excluded.
        /// </summary>
        public static bool isAlphabetMode(int type)
        {
            return type >= IME_TYPE_RAW;
        }

        public static bool isVoiceInputType(int type)
        {
            return type == IME_TYPE_VOICE;
        }

        /// <summary>
        /// Pinyin, English and digit are exactly the types for which getKeyboardStateOfIMEType
        /// gives a non-negative super state.
        /// </summary>
        public static bool isSuperMode(int type)
        {
            return type == IME_TYPE_PINYIN || type == IME_TYPE_ENGLISH || type == IME_TYPE_DIGIT;
        }

        public static bool isEnableGetCoreWhenDown(int type)
        {
            return type == IME_TYPE_PINYIN || type == IME_TYPE_ENGLISH;
        }

        /// <summary>
        /// Covers 0 and 1, the same range getNextIMEType cycles as Latin.
        /// </summary>
        public static bool isLatinIME(int type)
        {
            return type >= IME_TYPE_RAW && type <= IME_TYPE_ENGLISH;
        }

        /// <summary>
        /// Covers 2 to 5 plus 6, so handwriting fullscreen counts as Chinese here, although
        /// getNextIMEType's Chinese cycle stops at 4.
        /// </summary>
        public static bool isChineseIME(int type)
        {
            return type >= IME_TYPE_PINYIN && type <= IME_TYPE_HANDWRITING_FULLSCREEN
                || type == IME_TYPE_WUBI;
        }

        public static bool isEnglishIME(int type)
        {
            return type == IME_TYPE_ENGLISH;
        }

        public static bool isPinyinIME(int type)
        {
            return type == IME_TYPE_PINYIN;
        }

        public static bool isWubiIME(int type)
        {
            return type == IME_TYPE_WUBI;
        }

        public static bool isBihuaIME(int type)
        {
            return type == IME_TYPE_BIHUA;
        }

        public static bool isHandwritingIME(int type)
        {
            return type == IME_TYPE_HANDWRITING || type == IME_TYPE_HANDWRITING_FULLSCREEN;
        }

        public static bool isDigitIME(int type)
        {
            return type == IME_TYPE_DIGIT;
        }

        public static bool supportHardKeyboard(int type)
        {
            return type == IME_TYPE_ENGLISH
                   || type == IME_TYPE_PINYIN
                   || type == IME_TYPE_BIHUA;
        }

        public static bool supportCloudInput(int type)
        {
            return type == IME_TYPE_PINYIN;
        }

        public static bool hasCandidateCodeViewIMEType(int type)
        {
            return type == IME_TYPE_ENGLISH
                   || type == IME_TYPE_PINYIN
                   || type == IME_TYPE_RAW
                   || type == IME_TYPE_BIHUA
                   || type == IME_TYPE_DIGIT;
        }

        /// <summary>
        /// True for bihua (3) and both handwriting types (4 and 5).
        /// </summary>
        public static bool needCoreActiveBH(int type)
        {
            return isBihuaIME(type) || isHandwritingIME(type);
        }

        /// <summary>
        /// Scans IME_NAMES in its own order and returns the type for the first name found anywhere
        /// in the argument, adding IME_TYPE_MIN (-2) to the index. So {"PY", "EN"} gives 1, because
        /// "EN" (index 3) comes before "PY" (index 4) in IME_NAMES. With no match the result is
        /// IME_TYPE_RAW. The comparison is case-sensitive, and a null array throws.
        /// </summary>
        public static int getIMETypeByName(string[] name)
        {
            for (int i = 0; i < IME_NAMES.Length; ++i)
            {
                if (Array.IndexOf(name, IME_NAMES[i]) >= 0)
                {
                    return i + IME_TYPE_MIN;
                }
            }
            return IME_TYPE_RAW;
        }

        public static bool isChineseState(int state)
        {
            return state == IME_SUPER_CHINESE_STATE;
        }

        /// <summary>
        /// Maps DIGIT to 2, ENGLISH to 1 and PINYIN to 0. Every other type keeps -1, which the uint
        /// cast turns into 0xFFFFFFFF before it reaches sogou_handleInput.
        /// </summary>
        public static uint getKeyboardStateOfIMEType(int type)
        {
            int state = IME_SUPER_RAW_STATE;
            if (IME_TYPE_DIGIT == type)
            {
                state = IME_SUPER_DIGIT_STATE;
            }
            else if (IME_TYPE_ENGLISH == type)
            {
                state = IME_SUPER_ENGLISH_STATE;
            }
            else if (IME_TYPE_PINYIN == type)
            {
                state = IME_SUPER_CHINESE_STATE;
            }
            return (uint)state;
        }

        /// <summary>
        /// Index 0 is type -2 (EDIT) and index 9 is 7 (VOICE), matching IME_NAMES;
        /// getIMEIndexByType undoes the mapping.
        /// </summary>
        public static int getIMETypeByIndex(int index)
        {
            return index + IME_TYPE_MIN;
        }

        public static int getIMEIndexByType(int type)
        {
            return type - IME_TYPE_MIN;
        }

        /// <summary>
        /// Keyboard index 0 is keyboard type 1 (IME_KEYBOARD_PHONE), and getKeyboardIndexByType
        /// undoes the mapping.
        /// </summary>
        public static int getKeyboardTypeByIndex(int index)
        {
            return index + IME_KEYBOARD_MIN;
        }

        public static int getKeyboardIndexByType(int type)
        {
            return type - IME_KEYBOARD_MIN;
        }

        /// <summary>
        /// Cycles within the group that contains imeType: Latin goes 0 -&gt; 1 -&gt; 0 and Chinese
        /// goes 2 -&gt; 3 -&gt; 4 -&gt; 2. Types outside both groups, such as -1, 5 or 6, return
        /// IME_TYPE_RAW.
        /// </summary>
        public static int getNextIMEType(int imeType)
        {
            if (imeType >= IME_TYPE_LATIN_START && imeType <= IME_TYPE_LATIN_END)
            {
                return getNextIMEType(imeType, IME_TYPE_LATIN_START, IME_TYPE_LATIN_END);
            }
            if (imeType >= IME_TYPE_CHINESE_START && imeType <= IME_TYPE_CHINESE_END)
            {
                return getNextIMEType(imeType, IME_TYPE_CHINESE_START, IME_TYPE_CHINESE_END);
            }
            return IME_TYPE_RAW;
        }

        /// <summary>
        /// Because IME_TYPE_RAW is 0 the result equals index, so 2 gives pinyin.
        /// </summary>
        public static int getIMEEngineTypeByIndex(int index)
        {
            return IME_TYPE_RAW + index; //这两个必须相等
        }

        /// <summary>
        /// Steps to the next value and wraps past imeEnd: for 4 in 2..4, (4 + 1 - 2) % 3 + 2 = 2.
        /// imeType must lie in the range; for 0 in 2..4 the result is -1 % 3 + 2 = 1, which is
        /// outside it.
        /// </summary>
        public static int getNextIMEType(int imeType, int imeStart, int imeEnd)
        {
            return (imeType + 1 - imeStart) % (imeEnd - imeStart + 1) + imeStart;
        }

        /// <summary>
        /// True for any type other than BIHUA and DIGIT when the keyboard is not a phone layout (1
        /// or 5), and true for VOICE on any keyboard. Example: pinyin on keyboard 5 is false, and
        /// bihua on keyboard 2 is false.
        /// </summary>
        public static bool isQwertyMode(int imeType, int keyboardType)
        {
            return (imeType != IME_TYPE_BIHUA
                       && imeType != IME_TYPE_DIGIT
                       && keyboardType != (int)KeyBoard_type.IME_KEYBOARD_PHONE
                       && keyboardType != (int)KeyBoard_type.IME_KEYBOARD_SP_PHONE)
                   || (imeType == IME_TYPE_VOICE);
        }
    }

}
