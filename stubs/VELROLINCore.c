/*
 * Stand-in for the data-acquisition card and its native driver, VELROLINCore.dll.
 *
 * This is not the driver. Neither the card nor its driver can be had where the library is built
 * and tested off Windows, so this file simulates one plain card behind the functions that the
 * library imports (src/VELROLINImport.cs): the same names, arguments and error codes
 * (src/JYError.cs), with signals that advance on the real monotonic clock. stubs/VELROLINCore.targets
 * builds it with gcc into VELROLINCore.dll beside each program that runs the library. On Windows
 * the real driver is used.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

/* Error codes, as in src/JYError.cs. */
#define Error_DeviceNameInvalid         (-10008)
#define Error_DeviceHandleInvalid       (-10009)
#define Error_DI_LineNumberInvalid      (-10301)
#define Error_DI_NotStart               (-10327)
#define Error_DO_LineNumberInvalid      (-10401)

/* One card; its address is the handle. One mutex guards all state. */
static int card;
static pthread_mutex_t card_lock = PTHREAD_MUTEX_INITIALIZER;

static void release_lock(int *unused) { (void)unused; pthread_mutex_unlock(&card_lock); }

/* Takes the lock until the function returns, then checks the handle. */
#define ENTER(h) \
    pthread_mutex_lock(&card_lock); \
    int guard_ __attribute__((cleanup(release_lock))) = 0; (void)guard_; \
    if ((h) != &card) return Error_DeviceHandleInvalid

static const char *env_or(const char *name, const char *fallback)
{
    const char *v = getenv(name);
    return v ? v : fallback;
}

/* ---------------------------------------------------------------- Card */

EXPORT int VELROLIN_Open(void **hDevice)
{
    *hDevice = &card;
    return 0;
}

EXPORT int VELROLIN_OpenByName(const char *cardName, void **hDevice)
{
    if (cardName == NULL || strcmp(cardName, env_or("VELROLIN_CARD_NAME", "Dev1")) != 0)
        return Error_DeviceNameInvalid;
    *hDevice = &card;
    return 0;
}

EXPORT int VELROLIN_Close(void *hDevice)
{
    ENTER(hDevice);
    return 0;
}

EXPORT int VELROLIN_GetDeviceSerialNumber(void *hDevice, uint8_t *serialNumber, int length)
{
    ENTER(hDevice);
    strncpy((char *)serialNumber, env_or("VELROLIN_SERIAL", "SIM0000001"), (size_t)length);
    return 0;
}

/* ------------------------------------------------------- Digital lines */

static uint8_t do_lines[16], di_lines[16];
static uint32_t do_count, di_count;
static int do_started, di_started;
static uint8_t do_latch[16];

/* The level of DIO line n: its DO latch while DO is started and drives it. */
static int line_level(int n)
{
    if (do_started)
        for (uint32_t i = 0; i < do_count; i++)
            if (do_lines[i] == n && do_latch[n])
                return 1;
    return 0;
}

static int add_lines(uint8_t *dst, uint32_t *count, const uint8_t *lines, uint32_t n, int error)
{
    if (n > 16)
        return error;
    for (uint32_t i = 0; i < n; i++)
        if (lines[i] > 15)
            return error;
    memcpy(dst, lines, n);
    *count = n;
    return 0;
}

static int line_added(const uint8_t *lines, uint32_t count, int n)
{
    for (uint32_t i = 0; i < count; i++)
        if (lines[i] == n)
            return 1;
    return 0;
}

EXPORT int VELROLIN_DO_AddLines(void *hDevice, const uint8_t *port, uint32_t portNum)
{
    ENTER(hDevice);
    return add_lines(do_lines, &do_count, port, portNum, Error_DO_LineNumberInvalid);
}

EXPORT int VELROLIN_DO_WriteSinglePoint(void *hDevice, const uint8_t *writeValues, int portID)
{
    ENTER(hDevice);
    if (portID == -1)
    {
        for (uint32_t i = 0; i < do_count; i++)
            do_latch[do_lines[i]] = writeValues[i] != 0;
        return 0;
    }
    if (portID < 0 || portID > 15 || !line_added(do_lines, do_count, portID))
        return Error_DO_LineNumberInvalid;
    do_latch[portID] = writeValues[0] != 0;
    return 0;
}

EXPORT int VELROLIN_DO_Start(void *hDevice)
{
    ENTER(hDevice);
    do_started = 1;
    return 0;
}

EXPORT int VELROLIN_DO_Stop(void *hDevice)
{
    ENTER(hDevice);
    do_started = 0;
    return 0;
}

EXPORT int VELROLIN_DI_AddLines(void *hDevice, const uint8_t *port, uint32_t portNum)
{
    ENTER(hDevice);
    return add_lines(di_lines, &di_count, port, portNum, Error_DI_LineNumberInvalid);
}

EXPORT int VELROLIN_DI_Start(void *hDevice)
{
    ENTER(hDevice);
    di_started = 1;
    return 0;
}

EXPORT int VELROLIN_DI_Stop(void *hDevice)
{
    ENTER(hDevice);
    di_started = 0;
    return 0;
}

EXPORT int VELROLIN_DI_ReadSinglePoint(void *hDevice, uint8_t *readValue, int portID)
{
    ENTER(hDevice);
    if (!di_started)
        return Error_DI_NotStart;
    if (portID == -1)
    {
        for (uint32_t i = 0; i < di_count; i++)
            readValue[i] = (uint8_t)line_level(di_lines[i]);
        return 0;
    }
    if (portID < 0 || portID > 15)
        return Error_DI_LineNumberInvalid;
    readValue[0] = (uint8_t)line_level(portID);
    return 0;
}
