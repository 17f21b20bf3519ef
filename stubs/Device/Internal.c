/* Stand-in for the device's native functions that NativeProxy binds with DllImport("__Internal"):
   built with gcc into lib__Internal.so beside the program. It answers plainly from this machine. */
#include <dirent.h>
#include <stdio.h>
#include <string.h>

typedef void (*ScreenshotComplete)(void);

/* A blank placeholder image: a white 64 x 64 PGM. */
void takeImage(const char *path, ScreenshotComplete callback)
{
    FILE *file = fopen(path, "wb");
    if (file != NULL) {
        fprintf(file, "P5\n64 64\n255\n");
        for (int i = 0; i < 64 * 64; i++)
            fputc(255, file);
        fclose(file);
    }
    callback();
}

/* The first battery's capacity in /sys/class/power_supply as 0 to 1, or -1 with no battery. */
double getBatteryLevel(void)
{
    DIR *dir = opendir("/sys/class/power_supply");
    struct dirent *entry;
    double level = -1;
    while (dir != NULL && level < 0 && (entry = readdir(dir)) != NULL) {
        char path[512];
        int capacity;
        snprintf(path, sizeof path, "/sys/class/power_supply/%s/capacity", entry->d_name);
        FILE *file = fopen(path, "r");
        if (file == NULL)
            continue;
        if (fscanf(file, "%d", &capacity) == 1)
            level = capacity / 100.0;
        fclose(file);
    }
    if (dir != NULL)
        closedir(dir);
    return level;
}

/* The bytes received and sent by every interface but loopback, from /proc/net/dev. */
long long getWifiInterfaceBytes(void)
{
    FILE *file = fopen("/proc/net/dev", "r");
    char line[512];
    long long total = 0;
    if (file == NULL)
        return 0;
    while (fgets(line, sizeof line, file) != NULL) {
        char name[64];
        long long received, sent;
        if (sscanf(line, " %63[^:]: %lld %*s %*s %*s %*s %*s %*s %*s %lld", name, &received, &sent) == 3
            && strcmp(name, "lo") != 0)
            total += received + sent;
    }
    fclose(file);
    return total;
}
