/* Stand-in for the native video surface plug-in (GALVETIXMediaSurface): hands out surface ids for
 * textures and keeps their sizes; nothing is drawn. */
#include <stdint.h>

#define MAX_SURFACES 64

struct surface {
    void *texture;
    int width;
    int height;
    int used;
};

static struct surface surfaces[MAX_SURFACES];

static struct surface *find(void *id)
{
    intptr_t index = (intptr_t)id - 1;
    if (index < 0 || index >= MAX_SURFACES || !surfaces[index].used)
        return 0;
    return &surfaces[index];
}

/* Returns a surface id (1, 2, ...) for the texture; 0 when none is left. The same texture keeps its id. */
void *GALVETIX_Media_Surface(void *texture, int width, int height)
{
    int free_index = -1;
    for (int i = 0; i < MAX_SURFACES; i++) {
        if (surfaces[i].used && surfaces[i].texture == texture) {
            surfaces[i].width = width;
            surfaces[i].height = height;
            return (void *)(intptr_t)(i + 1);
        }
        if (!surfaces[i].used && free_index < 0)
            free_index = i;
    }
    if (free_index < 0)
        return 0;
    surfaces[free_index].texture = texture;
    surfaces[free_index].width = width;
    surfaces[free_index].height = height;
    surfaces[free_index].used = 1;
    return (void *)(intptr_t)(free_index + 1);
}

int GALVETIX_Media_Surface_Width(void *id)
{
    struct surface *s = find(id);
    return s ? s->width : 0;
}

int GALVETIX_Media_Surface_Height(void *id)
{
    struct surface *s = find(id);
    return s ? s->height : 0;
}

void GALVETIX_Media_Surface_Release(void *id)
{
    struct surface *s = find(id);
    if (s)
        s->used = 0;
}
