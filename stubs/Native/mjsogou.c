/* Stand-in for the native pinyin input engine (mjsogou): a tiny table from pinyin to candidate words.
 * Flow: letters through sogou_handleInput -> sogou_getCandidates (paged) -> the caller commits its choice
 * -> sogou_associate gives a few common follow-up words. Dictionaries are not read.
 * sogou_getCandidates hands back its block's address in an int, so the block lives below 2 GB. */
#define _GNU_SOURCE
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>
#include <uchar.h>

#define KEYCODE_REFRESH   0xffffff02u
#define KEYCODE_PAGEUP    0xffffff21u
#define KEYCODE_PAGEDOWN  0xffffff22u
#define KEYCODE_FIRSTPAGE 0xffffff23u
#define KEYCODE_BACKSPACE 8u

#define IME_TYPE_ENGLISH    1
#define IME_COMPOSING_DONE  71 /* composing text | candidate word | candidate code | first page */
#define IME_PAGE_CHANGED    18 /* candidate page | candidate word */
#define IME_CANDIDATE_CODE  4

#define MAX_INPUT      64
#define MAX_CANDS      64
#define CANDS_PER_PAGE 5
#define BLOCK_SIZE     8192 /* the caller copies 32 * 65 * 2 = 4160 bytes */

struct entry {
    const char *pinyin;
    const char16_t *word;
};

static const struct entry table[] = {
    {"a", u"啊"}, {"ai", u"爱"}, {"ba", u"吧"}, {"ba", u"八"}, {"bu", u"不"},
    {"da", u"大"}, {"de", u"的"}, {"de", u"得"}, {"dian", u"电"}, {"dianying", u"电影"},
    {"ge", u"个"}, {"guo", u"国"}, {"guo", u"过"}, {"hao", u"好"}, {"hao", u"号"},
    {"le", u"了"}, {"ma", u"吗"}, {"ma", u"妈"}, {"men", u"们"}, {"ni", u"你"},
    {"ni", u"呢"}, {"ni", u"泥"}, {"nihao", u"你好"}, {"ren", u"人"}, {"shi", u"是"},
    {"shi", u"十"}, {"shi", u"时"}, {"shi", u"事"}, {"shi", u"市"}, {"shi", u"使"},
    {"shi", u"世"}, {"shijie", u"世界"}, {"ta", u"他"}, {"ta", u"她"}, {"wo", u"我"},
    {"women", u"我们"}, {"yi", u"一"}, {"yi", u"以"}, {"ying", u"影"}, {"you", u"有"},
    {"zai", u"在"}, {"zhong", u"中"}, {"zhongguo", u"中国"}, {"zhongwen", u"中文"},
};

static const char16_t *const followers[] = {u"的", u"了", u"是", u"们", u"好", u"在", u"有"};

static char input[MAX_INPUT + 1];
static int input_len;
static char16_t input_word[MAX_INPUT + 1];
static const char16_t *cands[MAX_CANDS];
static int cand_count;
static int page;
static int mode;
static uint8_t *block;

static int table_size(void) { return (int)(sizeof(table) / sizeof(table[0])); }

static void add_cand(const char16_t *word)
{
    for (int i = 0; i < cand_count; i++)
        if (cands[i] == word)
            return;
    if (cand_count < MAX_CANDS)
        cands[cand_count++] = word;
}

/* Exact syllables first, then words whose pinyin starts with the input; failing both, the words of
 * the longest table pinyin the input starts with. English mode offers the letters themselves. */
static void rebuild(void)
{
    cand_count = 0;
    page = 0;
    if (input_len == 0)
        return;
    for (int i = 0; i < input_len; i++)
        input_word[i] = (char16_t)input[i];
    input_word[input_len] = 0;
    if ((mode & 0xff) == IME_TYPE_ENGLISH) {
        add_cand(input_word);
        return;
    }
    for (int i = 0; i < table_size(); i++)
        if (strcmp(table[i].pinyin, input) == 0)
            add_cand(table[i].word);
    for (int i = 0; i < table_size(); i++)
        if (strncmp(table[i].pinyin, input, (size_t)input_len) == 0)
            add_cand(table[i].word);
    if (cand_count > 0)
        return;
    size_t best = 0;
    for (int i = 0; i < table_size(); i++) {
        size_t n = strlen(table[i].pinyin);
        if (n > best && strncmp(table[i].pinyin, input, n) == 0)
            best = n;
    }
    for (int i = 0; i < table_size(); i++)
        if (best > 0 && strlen(table[i].pinyin) == best && strncmp(table[i].pinyin, input, best) == 0)
            add_cand(table[i].word);
}

static uint8_t *alloc_low(size_t size)
{
    void *p;
#ifdef MAP_32BIT
    p = mmap(NULL, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
    if (p != MAP_FAILED && (uintptr_t)p + size <= 0x7fffffffu)
        return p;
    if (p != MAP_FAILED)
        munmap(p, size);
#endif
    for (uintptr_t hint = 0x10000000u; hint < 0x7f000000u; hint += 0x01000000u) {
        p = mmap((void *)hint, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p == MAP_FAILED)
            continue;
        if ((uintptr_t)p + size <= 0x7fffffffu)
            return p;
        munmap(p, size);
    }
    return NULL;
}

static size_t u16len(const char16_t *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

void sogou_setup(void) {}
void sogou_saveUserDict(void) {}
int sogou_setHardHBEnable(int enable) { (void)enable; return 0; }

int sogou_Open(const char *sys_path, int sys_len, const char *user_path, int user_len, const char *cell_path, int cell_len)
{
    (void)sys_path; (void)sys_len; (void)user_path; (void)user_len; (void)cell_path; (void)cell_len;
    return 0;
}

int sogou_setMode(int new_mode)
{
    mode = new_mode;
    return 0;
}

void sogou_reset(void)
{
    input_len = 0;
    input[0] = 0;
    cand_count = 0;
    page = 0;
}

int sogou_handleInput(uint32_t code, uint32_t text_code, uint32_t flag)
{
    (void)text_code; (void)flag;
    switch (code) {
    case KEYCODE_REFRESH:
        return 0;
    case KEYCODE_PAGEDOWN:
        if ((page + 1) * CANDS_PER_PAGE < cand_count)
            page++;
        return IME_PAGE_CHANGED;
    case KEYCODE_PAGEUP:
        if (page > 0)
            page--;
        return IME_PAGE_CHANGED;
    case KEYCODE_FIRSTPAGE:
        page = 0;
        return IME_PAGE_CHANGED;
    case KEYCODE_BACKSPACE:
        if (input_len > 0)
            input[--input_len] = 0;
        rebuild();
        return IME_COMPOSING_DONE;
    }
    if (code >= 'A' && code <= 'Z')
        code += 'a' - 'A';
    if (code < 'a' || code > 'z' || input_len >= MAX_INPUT)
        return 0;
    input[input_len++] = (char)code;
    input[input_len] = 0;
    rebuild();
    return IME_COMPOSING_DONE;
}

/* The chosen word itself is not read (it comes without a length); common follow-ups are offered. */
int sogou_associate(const char *word, uint32_t func_id)
{
    (void)word; (void)func_id;
    sogou_reset();
    for (size_t i = 0; i < sizeof(followers) / sizeof(followers[0]); i++)
        add_cand(followers[i]);
    return IME_COMPOSING_DONE;
}

/* Writes the current page into the block as entries of a 2-byte length, the UTF-16 text and
 * 8 spare bytes; *output gets the block's address. Returns the number of entries. */
int sogou_getCandidates(int *output, int max_cand_length, int max_cands, int type)
{
    if (block == NULL)
        block = alloc_low(BLOCK_SIZE);
    *output = (int)(intptr_t)block;
    if (block == NULL)
        return 0;
    memset(block, 0, BLOCK_SIZE);

    const char16_t *list[MAX_CANDS];
    int n = 0;
    if (type == IME_CANDIDATE_CODE) {
        if (input_len > 0)
            list[n++] = input_word;
    } else {
        for (int i = page * CANDS_PER_PAGE; i < cand_count && n < CANDS_PER_PAGE; i++)
            list[n++] = cands[i];
    }

    size_t pos = 0;
    int written = 0;
    for (int i = 0; i < n && written < max_cands; i++) {
        size_t len = u16len(list[i]);
        if (max_cand_length > 0 && len > (size_t)max_cand_length)
            len = (size_t)max_cand_length;
        if (pos + 2 + len * 2 + 8 > BLOCK_SIZE)
            break;
        block[pos] = (uint8_t)(len & 0xff);
        block[pos + 1] = (uint8_t)(len >> 8);
        memcpy(block + pos + 2, list[i], len * 2);
        pos += 2 + len * 2 + 8;
        written++;
    }
    return written;
}
