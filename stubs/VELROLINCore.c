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
#include <math.h>

#define EXPORT __attribute__((visibility("default")))

/* Error codes, as in src/JYError.cs. */
#define Error_DeviceNameInvalid         (-10008)
#define Error_DeviceHandleInvalid       (-10009)
#define Error_AO_ChannelNumberInvalid   (-10201)
#define Error_AO_ChannelCountInvalid    (-10202)
#define Error_AO_VoltageRangInvalid     (-10205)
#define Error_AO_UpdateRateInvalid      (-10211)
#define Error_AO_UnSupportSampleMode    (-10212)
#define Error_AO_TriggerTypeInvalid     (-10217)
#define Error_AO_DigitalTriggerSourceInvalid (-10219)
#define Error_AO_BufferSizeInvalid      (-10222)
#define Error_AO_NotStart               (-10226)
#define Error_AO_PleaseWritedDataBeforeStart (-10232)
#define Error_DI_LineNumberInvalid      (-10301)
#define Error_DI_NotStart               (-10327)
#define Error_DO_LineNumberInvalid      (-10401)
#define Error_PFI_LineInvalid           (-10602)

/* One card; its address is the handle. One mutex guards all state. */
static int card;
static pthread_mutex_t card_lock = PTHREAD_MUTEX_INITIALIZER;

static void release_lock(int *unused) { (void)unused; pthread_mutex_unlock(&card_lock); }

static void poll_triggers(void);

/* Takes the lock until the function returns, checks the handle and looks at the digital start
 * triggers. */
#define ENTER(h) \
    pthread_mutex_lock(&card_lock); \
    int guard_ __attribute__((cleanup(release_lock))) = 0; (void)guard_; \
    if ((h) != &card) return Error_DeviceHandleInvalid; \
    poll_triggers()

/* Seconds on the monotonic clock. */
static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

/* Lets the lock go for a millisecond, so that a waiting call does not hold the card. */
static void pause_unlocked(void)
{
    struct timespec ms = { 0, 1000000 };
    pthread_mutex_unlock(&card_lock);
    nanosleep(&ms, NULL);
    pthread_mutex_lock(&card_lock);
}

/* Whether a wait that began at start with this timeout (ms, -1 none) is over. */
static int timed_out(double start, int timeout)
{
    return timeout >= 0 && (now() - start) * 1000.0 >= timeout;
}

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

static int export_level(int n);

/* The level of DIO line n: its DO latch while DO is started and drives it, or an export. */
static int line_level(int n)
{
    if (export_level(n))
        return 1;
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

/* ----------------------------------------------- Start triggers and exports (AI and AO) */

typedef struct
{
    int type;           /* 0 Immediate, 1 Digital, 2 Soft */
    int edge, source;   /* Rising, Falling, HighLevel, LowLevel; DIO line */
    int started, triggered;
    double t0;
    int trigger_export; /* DIO line, or -1 */
    int clock_export;
} task_t;

static void start_task(task_t *t)
{
    t->started = 1;
    t->triggered = t->type == 0;
    t->t0 = now();
}

static void trigger_now(task_t *t)
{
    if (t->started && !t->triggered)
    {
        t->triggered = 1;
        t->t0 = now();
    }
}

static void poll_digital(task_t *t)
{
    if (t->started && !t->triggered && t->type == 1)
    {
        int want = (t->edge == 0 || t->edge == 2) ? 1 : 0;
        if (line_level(t->source) == want)
            trigger_now(t);
    }
}

static int task_drives(const task_t *t, int n, int clock_line)
{
    return (t->started && t->triggered && t->trigger_export == n) ||
           (t->started && t->clock_export && n == clock_line);
}

static int set_trigger_type(task_t *t, int type, int error)
{
    if (type < 0 || type > 2)
        return error;
    t->type = type;
    return 0;
}

static int set_digital_trigger(task_t *t, int edge, int source, int error)
{
    if (edge < 0 || edge > 3 || source < 0 || source > 15)
        return error;
    t->edge = edge;
    t->source = source;
    return 0;
}

static int export_trigger(task_t *t, int des)
{
    if (des < -1 || des > 15)
        return Error_PFI_LineInvalid;
    t->trigger_export = des;
    return 0;
}

/* ------------------------------------------------------- Analog output */

#define AO_BUFFER 1048576

static struct
{
    task_t task;
    uint8_t ch[2];
    uint32_t nch;
    uint32_t mode;          /* 0 Finite, 1 ContinuousWrapping, 2 ContinuousNoWrapping, 3 Single */
    double rate;
    int clock_source;
    double expected_rate;
    uint32_t samples_to_update;
    int complete_state;     /* 0 Zero, 1 Hold */
    int cal_disabled;
    double level[2];        /* static level by channel */
    double *wave;           /* interleaved in enabled-channel order */
    size_t wave_len, wave_cap;
} ao = { .task = { .trigger_export = -1 }, .rate = 1000 };

static double ao_rate(void)
{
    return ao.clock_source == 1 ? ao.expected_rate : ao.rate;
}

/* Samples per channel put out since the trigger, before any end of the output. */
static uint64_t ao_elapsed(void)
{
    if (!ao.task.started || !ao.task.triggered || ao.mode == 3)
        return 0;
    return (uint64_t)floor((now() - ao.task.t0) * ao_rate());
}

static uint64_t ao_waveform_samples(void)
{
    return ao.nch ? ao.wave_len / ao.nch : 0;
}

static uint64_t ao_transferred(void)
{
    uint64_t i = ao_elapsed(), n = ao_waveform_samples();
    if (ao.mode == 0 && i > ao.samples_to_update)
        return ao.samples_to_update;
    if (ao.mode == 2 && i > n)
        return n;
    return i;
}

static int ao_finite_done(void)
{
    return ao.mode == 0 && ao_elapsed() >= ao.samples_to_update;
}

EXPORT int VELROLIN_AO_EnableChannel(void *hDevice, uint32_t channelCount, const uint8_t *channels)
{
    ENTER(hDevice);
    if (channelCount < 1 || channelCount > 2)
        return Error_AO_ChannelCountInvalid;
    for (uint32_t i = 0; i < channelCount; i++)
        if (channels[i] > 1)
            return Error_AO_ChannelNumberInvalid;
    memcpy(ao.ch, channels, channelCount);
    ao.nch = channelCount;
    return 0;
}

EXPORT int VELROLIN_AO_SetMode(void *hDevice, uint32_t mode)
{
    ENTER(hDevice);
    if (mode > 3)
        return Error_AO_UnSupportSampleMode;
    ao.mode = mode;
    return 0;
}

EXPORT int VELROLIN_AO_SetUpdateRate(void *hDevice, double updateRate, double *actualUpdateRate)
{
    ENTER(hDevice);
    if (!(updateRate > 0 && updateRate <= 1e6))
        return Error_AO_UpdateRateInvalid;
    ao.rate = 1e8 / floor(1e8 / updateRate);
    *actualUpdateRate = ao.rate;
    return 0;
}

EXPORT int VELROLIN_AO_SetSampleClock(void *hDevice, int clockSource, double expectedRate)
{
    ENTER(hDevice);
    ao.clock_source = clockSource;
    ao.expected_rate = expectedRate;
    return 0;
}

EXPORT int VELROLIN_AO_SetSamplesToUpdate(void *hDevice, uint32_t sampleToUpdate)
{
    ENTER(hDevice);
    ao.samples_to_update = sampleToUpdate;
    return 0;
}

EXPORT int VELROLIN_AO_SetStartTriggerType(void *hDevice, int triggerType)
{
    ENTER(hDevice);
    return set_trigger_type(&ao.task, triggerType, Error_AO_TriggerTypeInvalid);
}

EXPORT int VELROLIN_AO_SetDigitalStartTrigger(void *hDevice, int triggerEdge, int triggerSrc)
{
    ENTER(hDevice);
    return set_digital_trigger(&ao.task, triggerEdge, triggerSrc, Error_AO_DigitalTriggerSourceInvalid);
}

EXPORT int VELROLIN_AO_DisableCalibration(void *hDevice, uint8_t disableCal)
{
    ENTER(hDevice);
    ao.cal_disabled = disableCal != 0;
    return 0;
}

EXPORT int VELROLIN_AO_SetOutputCompleteState(void *hDevice, int state)
{
    ENTER(hDevice);
    ao.complete_state = state;
    return 0;
}

EXPORT int VELROLIN_AO_WriteSinglePoint(void *hDevice, const double *writeValue, int channel)
{
    ENTER(hDevice);
    if (channel == -1)
    {
        for (uint32_t k = 0; k < ao.nch; k++)
            if (fabs(writeValue[k]) > 10)
                return Error_AO_VoltageRangInvalid;
        for (uint32_t k = 0; k < ao.nch; k++)
            ao.level[ao.ch[k]] = writeValue[k];
        return 0;
    }
    int enabled = 0;
    for (uint32_t k = 0; k < ao.nch; k++)
        enabled |= ao.ch[k] == channel;
    if (!enabled)
        return Error_AO_ChannelNumberInvalid;
    if (fabs(writeValue[0]) > 10)
        return Error_AO_VoltageRangInvalid;
    ao.level[channel] = writeValue[0];
    return 0;
}

EXPORT int VELROLIN_AO_WriteData(void *hDevice, const double *dataBuffer, uint32_t dataLength, int timeOut,
                                 uint32_t *actualWriteLength)
{
    ENTER(hDevice);
    (void)timeOut;
    if (ao.wave_len + dataLength > ao.wave_cap)
    {
        size_t cap = (ao.wave_len + dataLength) * 2;
        double *grown = realloc(ao.wave, cap * sizeof(double));
        if (grown == NULL)
            return Error_AO_BufferSizeInvalid;
        ao.wave = grown;
        ao.wave_cap = cap;
    }
    memcpy(ao.wave + ao.wave_len, dataBuffer, dataLength * sizeof(double));
    ao.wave_len += dataLength;
    *actualWriteLength = dataLength;
    return 0;
}

EXPORT int VELROLIN_AO_Start(void *hDevice)
{
    ENTER(hDevice);
    if (ao.mode != 3)
    {
        if (ao.wave_len == 0)
            return Error_AO_PleaseWritedDataBeforeStart;
        if (ao.nch == 0 || ao.wave_len % ao.nch != 0)
            return Error_AO_BufferSizeInvalid;
    }
    start_task(&ao.task);
    return 0;
}

EXPORT int VELROLIN_AO_SendSoftTrigger(void *hDevice)
{
    ENTER(hDevice);
    if (ao.task.type == 2)
        trigger_now(&ao.task);
    return 0;
}

EXPORT int VELROLIN_AO_CheckBufferStatus(void *hDevice, uint32_t *avaliableSamples, uint64_t *transferedSamples,
                                         int32_t *overrun)
{
    ENTER(hDevice);
    uint64_t transferred = ao_transferred(), n = ao_waveform_samples();
    *transferedSamples = transferred;
    *avaliableSamples = (uint32_t)(AO_BUFFER - (n > transferred ? n - transferred : 0));
    *overrun = ao.mode == 2 && ao_elapsed() > n;
    return 0;
}

EXPORT int VELROLIN_AO_WaitUntilDone(void *hDevice, uint8_t *done, int timeOut)
{
    ENTER(hDevice);
    if (!ao.task.started)
        return Error_AO_NotStart;
    double start = now();
    if (ao.mode == 3)
    {
        *done = 1;
        return 0;
    }
    while (!ao_finite_done() && !timed_out(start, timeOut))
    {
        pause_unlocked();
        poll_triggers();
    }
    *done = (uint8_t)ao_finite_done();
    return 0;
}

EXPORT int VELROLIN_AO_Stop(void *hDevice)
{
    ENTER(hDevice);
    ao.task.started = 0;
    ao.task.triggered = 0;
    ao.wave_len = 0;
    return 0;
}

EXPORT int VELROLIN_AO_ExportTriggerSignal(void *hDevice, int des)
{
    ENTER(hDevice);
    return export_trigger(&ao.task, des);
}

EXPORT int VELROLIN_AO_ExportSampleClock(void *hDevice, uint8_t enable)
{
    ENTER(hDevice);
    ao.task.clock_export = enable != 0;
    return 0;
}

/* ------------------------------------------------------ Shared by all parts */

static int export_level(int n)
{
    return task_drives(&ao.task, n, 14);
}

static void poll_triggers(void)
{
    poll_digital(&ao.task);
}
