/*
 * Stand-in for the PC's default web browser (what CNWWAPI_GetDefaultBrowserPath names): it opens
 * nothing, and records each URL it is asked to open as one line of <world>/browser.log.
 */
#include "world.h"

#include <stdlib.h>

int main(int argc, char **argv)
{
    char *log = world_path("browser.log");
    for (int i = 1; i < argc; i++)
    {
        if (log == NULL || append_line(log, argv[i]) != 0)
        {
            return 1;
        }
    }
    free(log);
    return 0;
}
