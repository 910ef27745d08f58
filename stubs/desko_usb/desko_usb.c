/*
 * Stand-in for desko_usb, the native library of the DESKO passport/card reader.
 * There is no device: a swipe or scan is a text file dropped into the spool directory named by
 * the environment variable DESKO_USB_SPOOL. Each line "<track>:<data>" gives one track
 * (1-4 magnetic tracks, 5 OCR, 6 barcode); a track named on several lines collects them joined
 * by CR, as the reader joins OCR lines. A watcher thread takes the files in name order, deletes
 * each and calls the registered callback with status 0 and the bit mask of the tracks read
 * (bit n-1 for track n); getTrackData then hands the tracks out. The next file is taken once
 * every track of the previous read has been fetched (or after 5 s).
 * Exports the cdecl functions DeskoNativeMethods declares.
 */
#include <dirent.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define DESKO_SUCCESS 0
#define DESKO_ERROR (-1)
#define TRACKS 6
#define TRACK_MAX 1024

typedef void (*callback_t)(int status, int tracks);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_t watcher;
static int running;
static callback_t callback;
static char spool[4096];
static char track[TRACKS][TRACK_MAX];
static int pending;

/* Name of the oldest swipe file (sorted by name) in the spool directory, or 0. */
static int next_file(char *path, size_t size)
{
    struct dirent **list;
    int n = scandir(spool, &list, NULL, alphasort);
    int found = 0;
    if (n < 0)
        return 0;
    for (int i = 0; i < n; i++) {
        if (!found && list[i]->d_name[0] != '.') {
            snprintf(path, size, "%s/%s", spool, list[i]->d_name);
            found = 1;
        }
        free(list[i]);
    }
    free(list);
    return found;
}

/* Reads one swipe file into the track buffers; returns the bit mask of the tracks present. */
static int read_swipe(const char *path)
{
    char line[TRACK_MAX];
    int bits = 0;
    FILE *f = fopen(path, "r");
    if (!f)
        return 0;
    memset(track, 0, sizeof(track));
    while (fgets(line, sizeof(line), f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] < '1' || line[0] > '0' + TRACKS || line[1] != ':')
            continue;
        int t = line[0] - '1';
        size_t used = strlen(track[t]);
        if (bits & (1 << t) && used + 1 < TRACK_MAX)
            track[t][used++] = '\r';
        strncat(track[t], line + 2, TRACK_MAX - 1 - used);
        bits |= 1 << t;
    }
    fclose(f);
    return bits;
}

struct call { callback_t cb; int bits; };

static void *call_back(void *arg)
{
    struct call *c = arg;
    c->cb(DESKO_SUCCESS, c->bits);
    return NULL;
}

static void *watch(void *arg)
{
    char path[8192];
    int waited = 0;
    (void)arg;
    for (;;) {
        usleep(100 * 1000);
        pthread_mutex_lock(&lock);
        if (!running) {
            pthread_mutex_unlock(&lock);
            return NULL;
        }
        if (pending && ++waited < 50) {
            pthread_mutex_unlock(&lock);
            continue;
        }
        int bits = 0;
        if (next_file(path, sizeof(path))) {
            bits = read_swipe(path);
            remove(path);
        }
        pending = bits;
        waited = 0;
        callback_t cb = callback;
        pthread_mutex_unlock(&lock);
        if (bits && cb) {
            struct call c = { cb, bits };
            pthread_t t;
            if (pthread_create(&t, NULL, call_back, &c) == 0)
                pthread_join(t, NULL);
        }
    }
}

int openReadDevice(int type, callback_t cb, void *param)
{
    const char *dir = getenv("DESKO_USB_SPOOL");
    (void)type;
    (void)param;
    pthread_mutex_lock(&lock);
    if (running || !dir || !*dir || access(dir, R_OK | W_OK | X_OK) != 0) {
        pthread_mutex_unlock(&lock);
        return DESKO_ERROR;
    }
    snprintf(spool, sizeof(spool), "%s", dir);
    callback = cb;
    pending = 0;
    running = 1;
    if (pthread_create(&watcher, NULL, watch, NULL) != 0) {
        running = 0;
        pthread_mutex_unlock(&lock);
        return DESKO_ERROR;
    }
    pthread_mutex_unlock(&lock);
    return DESKO_SUCCESS;
}

int closeReadDevice(void)
{
    pthread_mutex_lock(&lock);
    if (!running) {
        pthread_mutex_unlock(&lock);
        return DESKO_ERROR;
    }
    running = 0;
    callback = NULL;
    pthread_mutex_unlock(&lock);
    if (!pthread_equal(pthread_self(), watcher))
        pthread_join(watcher, NULL);
    return DESKO_SUCCESS;
}

/* Copies text into a caller buffer of *len bytes and sets *len to the length copied. */
static int copy_out(const char *text, int *len, char *buf)
{
    if (!len || !buf || *len <= 0)
        return DESKO_ERROR;
    snprintf(buf, (size_t)*len, "%s", text);
    *len = (int)strlen(buf);
    return DESKO_SUCCESS;
}

/* type 1: software (library) version, type 2: hardware, here the spool directory. */
int getInfoDevice(int type, int *len, char *info)
{
    int rc;
    pthread_mutex_lock(&lock);
    if (!running)
        rc = DESKO_ERROR;
    else if (type == 1)
        rc = copy_out("desko_usb stand-in 1.0", len, info);
    else if (type == 2)
        rc = copy_out(spool, len, info);
    else
        rc = DESKO_ERROR;
    pthread_mutex_unlock(&lock);
    return rc;
}

int getTrackData(int n, int *len, char *info)
{
    int rc;
    pthread_mutex_lock(&lock);
    if (!running || n < 1 || n > TRACKS)
        rc = DESKO_ERROR;
    else {
        rc = copy_out(track[n - 1], len, info);
        pending &= ~(1 << (n - 1));
    }
    pthread_mutex_unlock(&lock);
    return rc;
}
