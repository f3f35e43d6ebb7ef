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
#define Error_ParamInvalid              (-10025)
#define Error_AI_ChannelNumberInvalid   (-10101)
#define Error_AI_ChannelCountInvalid    (-10102)
#define Error_AI_VoltageRangInvalid     (-10105)
#define Error_AI_SampleRateInvalid      (-10113)
#define Error_AI_UnSupportSampleMode    (-10116)
#define Error_AI_SamplesToAcquireInvalid (-10117)
#define Error_AI_TriggerTypeInvalid     (-10124)
#define Error_AI_DigitalTriggerSourceInvalid (-10126)
#define Error_AI_NotStart               (-10133)
#define Error_AI_ReadDataTimeOut        (-10134)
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
#define Error_CIO_ChannelInvalid        (-10501)
#define Error_CIO_ConfigDirectionFailed (-10504)
#define Error_CIO_ConfigCounterTypeFailed (-10505)
#define Error_CIO_ReadValueTimeOut      (-10525)
#define Error_CIO_PleaseWritedDataBeforeStart (-10534)
#define Error_CIO_NotStart              (-10535)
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
    double rate;        /* the internal clock's actual rate */
    int clock_source;   /* 0 internal, 1 external */
    double expected_rate;
} task_t;

/* Samples per second: an external clock's expected rate, else the internal one. */
static double task_rate(const task_t *t)
{
    return t->clock_source == 1 ? t->expected_rate : t->rate;
}

/* The internal clock divides 100 MHz: the actual rate is 1e8 / floor(1e8 / rate). */
static int set_rate(task_t *t, double rate, double max, double *actual, int error)
{
    if (!(rate > 0 && rate <= max))
        return error;
    t->rate = 1e8 / floor(1e8 / rate);
    *actual = t->rate;
    return 0;
}

static void set_sample_clock(task_t *t, int source, double expectedRate)
{
    t->clock_source = source;
    t->expected_rate = expectedRate;
}

static void start_task(task_t *t)
{
    t->started = 1;
    t->triggered = t->type == 0;
    t->t0 = now();
}

static void stop_task(task_t *t)
{
    t->started = 0;
    t->triggered = 0;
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
    uint32_t samples_to_update;
    int complete_state;     /* 0 Zero, 1 Hold */
    int cal_disabled;
    double level[2];        /* static level by channel */
    double *wave;           /* interleaved in enabled-channel order */
    size_t wave_len, wave_cap;
} ao = { .task = { .trigger_export = -1, .rate = 1000 } };

/* Samples per channel put out from the trigger until time t, before any end of the output. */
static uint64_t ao_elapsed(double t)
{
    if (!ao.task.started || !ao.task.triggered || ao.mode == 3 || t < ao.task.t0)
        return 0;
    return (uint64_t)floor((t - ao.task.t0) * task_rate(&ao.task));
}

static uint64_t ao_waveform_samples(void)
{
    return ao.nch ? ao.wave_len / ao.nch : 0;
}

static uint64_t ao_transferred(void)
{
    uint64_t i = ao_elapsed(now()), n = ao_waveform_samples();
    if (ao.mode == 0 && i > ao.samples_to_update)
        return ao.samples_to_update;
    if (ao.mode == 2 && i > n)
        return n;
    return i;
}

static int ao_finite_done(void)
{
    return ao.mode == 0 && ao_elapsed(now()) >= ao.samples_to_update;
}

/* The voltage on AO channel ch at time t. */
static double ao_output(int ch, double t)
{
    double v = ao.level[ch];
    int k = -1;
    for (uint32_t j = 0; j < ao.nch; j++)
        if (ao.ch[j] == ch)
            k = (int)j;
    uint64_t n = ao_waveform_samples();
    if (k >= 0 && ao.task.started && ao.task.triggered && ao.mode != 3 && n > 0 && t >= ao.task.t0)
    {
        uint64_t i = ao_elapsed(t);
        if (ao.mode == 0 && i >= ao.samples_to_update)
            v = ao.complete_state == 1 ? ao.wave[((ao.samples_to_update - 1) % n) * ao.nch + k] : 0.0;
        else if (ao.mode == 2 && i >= n)
            v = ao.wave[(n - 1) * ao.nch + k];
        else
            v = ao.wave[(i % n) * ao.nch + k];
    }
    return ao.cal_disabled ? v + 0.005 : v;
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
    return set_rate(&ao.task, updateRate, 1e6, actualUpdateRate, Error_AO_UpdateRateInvalid);
}

EXPORT int VELROLIN_AO_SetSampleClock(void *hDevice, int clockSource, double expectedRate)
{
    ENTER(hDevice);
    set_sample_clock(&ao.task, clockSource, expectedRate);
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
    if (!line_added(ao.ch, ao.nch, channel))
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
    *overrun = ao.mode == 2 && ao_elapsed(now()) > n;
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
    stop_task(&ao.task);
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

/* -------------------------------------------------------- Analog input */

#define AI_BUFFER 5242880

static struct
{
    task_t task;
    uint8_t ch[16];
    double low[16], high[16];
    uint32_t nch;
    int mode;               /* 0 Finite, 1 Continuous, 2 Single */
    uint32_t samples_to_acquire;
    int cal_disabled;
    uint64_t read;          /* samples per channel read */
} ai = { .task = { .trigger_export = -1, .rate = 1000 }, .samples_to_acquire = 1 };

/* Samples per channel acquired since the trigger. */
static uint64_t ai_acquired(void)
{
    if (!ai.task.started || !ai.task.triggered)
        return 0;
    uint64_t acquired = (uint64_t)floor((now() - ai.task.t0) * task_rate(&ai.task));
    if (ai.mode == 0 && acquired > ai.samples_to_acquire)
        return ai.samples_to_acquire;
    return acquired;
}

/* The value of the k-th enabled channel at time t: AI 0 and 1 read AO 0 and 1, the rest 0 V. */
static double ai_value(uint32_t k, double t)
{
    double v = ai.ch[k] < 2 ? ao_output(ai.ch[k], t) : 0.0;
    if (ai.cal_disabled)
        v += 0.005;
    return v < ai.low[k] ? ai.low[k] : v > ai.high[k] ? ai.high[k] : v;
}

static int16_t raw(double v)
{
    return (int16_t)lround(v / 10 * 32767);
}

/* Waits for n unread samples per channel, the end of a finite acquisition or the timeout, then
 * hands out the samples per channel that there are, from the oldest unread, to put(). */
static int ai_read(uint32_t n, int timeOut, uint32_t *actualRead, void (*put)(void *, size_t, double), void *buf)
{
    if (!ai.task.started)
        return Error_AI_NotStart;
    double start = now();
    while (ai_acquired() - ai.read < n &&
           !(ai.mode == 0 && ai_acquired() == ai.samples_to_acquire) && !timed_out(start, timeOut))
    {
        pause_unlocked();
        poll_triggers();
    }
    uint64_t count = ai_acquired() - ai.read;
    if (count > n)
        count = n;
    *actualRead = (uint32_t)count;
    if (count == 0)
        return Error_AI_ReadDataTimeOut;
    for (uint64_t i = 0; i < count; i++)
        for (uint32_t k = 0; k < ai.nch; k++)
            put(buf, i * ai.nch + k, ai_value(k, ai.task.t0 + (ai.read + i) / task_rate(&ai.task)));
    ai.read += count;
    return 0;
}

static void put_double(void *buf, size_t i, double v) { ((double *)buf)[i] = v; }
static void put_raw(void *buf, size_t i, double v) { ((int16_t *)buf)[i] = raw(v); }

/* Hands the value now of every enabled channel (channel -1) or of one to put(). */
static int ai_read_single(int channel, void (*put)(void *, size_t, double), void *buf)
{
    if (!ai.task.started)
        return Error_AI_NotStart;
    for (uint32_t k = 0; k < ai.nch; k++)
    {
        if (channel == -1)
            put(buf, k, ai_value(k, now()));
        else if (ai.ch[k] == channel)
        {
            put(buf, 0, ai_value(k, now()));
            return 0;
        }
    }
    return channel == -1 ? 0 : Error_AI_ChannelNumberInvalid;
}

EXPORT int VELROLIN_AI_EnableChannel(void *hDevice, uint32_t channelCount, const uint8_t *channels,
                                     const double *lowRegion, const double *highRegion)
{
    ENTER(hDevice);
    if (channelCount < 1 || channelCount > 16)
        return Error_AI_ChannelCountInvalid;
    for (uint32_t i = 0; i < channelCount; i++)
    {
        if (channels[i] > 15)
            return Error_AI_ChannelNumberInvalid;
        if (!(lowRegion[i] < highRegion[i] && lowRegion[i] >= -10 && highRegion[i] <= 10))
            return Error_AI_VoltageRangInvalid;
    }
    memcpy(ai.ch, channels, channelCount);
    memcpy(ai.low, lowRegion, channelCount * sizeof(double));
    memcpy(ai.high, highRegion, channelCount * sizeof(double));
    ai.nch = channelCount;
    return 0;
}

EXPORT int VELROLIN_AI_SetMode(void *hDevice, int mode)
{
    ENTER(hDevice);
    if (mode < 0 || mode > 2)
        return Error_AI_UnSupportSampleMode;
    ai.mode = mode;
    return 0;
}

EXPORT int VELROLIN_AI_SetSampleRate(void *hDevice, double sampleRate, double *actualSampleRate)
{
    ENTER(hDevice);
    return set_rate(&ai.task, sampleRate, 250000, actualSampleRate, Error_AI_SampleRateInvalid);
}

EXPORT int VELROLIN_AI_SetSamplesToAcquire(void *hDevice, uint32_t sampleToAcquire)
{
    ENTER(hDevice);
    if (sampleToAcquire < 1)
        return Error_AI_SamplesToAcquireInvalid;
    ai.samples_to_acquire = sampleToAcquire;
    return 0;
}

EXPORT int VELROLIN_AI_SetSampleClock(void *hDevice, int sampleClockSource, double expectedRate)
{
    ENTER(hDevice);
    set_sample_clock(&ai.task, sampleClockSource, expectedRate);
    return 0;
}

EXPORT int VELROLIN_AI_SetBandwidth(void *hDevice, int bandWidth)
{
    ENTER(hDevice);
    return bandWidth < 0 || bandWidth > 2 ? Error_ParamInvalid : 0;
}

EXPORT int VELROLIN_AI_SetStartTriggerType(void *hDevice, int triggerType)
{
    ENTER(hDevice);
    return set_trigger_type(&ai.task, triggerType, Error_AI_TriggerTypeInvalid);
}

EXPORT int VELROLIN_AI_SetDigitalStartTrigger(void *hDevice, int triggerEdge, int triggerSrc)
{
    ENTER(hDevice);
    return set_digital_trigger(&ai.task, triggerEdge, triggerSrc, Error_AI_DigitalTriggerSourceInvalid);
}

EXPORT int VELROLIN_AI_DisableCalibration(void *hDevice, uint8_t disableCal)
{
    ENTER(hDevice);
    ai.cal_disabled = disableCal != 0;
    return 0;
}

EXPORT int VELROLIN_AI_Start(void *hDevice)
{
    ENTER(hDevice);
    start_task(&ai.task);
    ai.read = 0;
    return 0;
}

EXPORT int VELROLIN_AI_SendSoftTrigger(void *hDevice)
{
    ENTER(hDevice);
    if (ai.task.type == 2)
        trigger_now(&ai.task);
    return 0;
}

EXPORT int VELROLIN_AI_ReadData(void *hDevice, double *dataBuffer, uint32_t dataLength, int timeOut,
                                uint32_t *actualReadLength)
{
    ENTER(hDevice);
    return ai_read(dataLength, timeOut, actualReadLength, put_double, dataBuffer);
}

EXPORT int VELROLIN_AI_ReadRawData(void *hDevice, int16_t *dataBuffer, uint32_t samplesToRead, int timeOut,
                                   uint32_t *actualReadSamples)
{
    ENTER(hDevice);
    return ai_read(samplesToRead, timeOut, actualReadSamples, put_raw, dataBuffer);
}

EXPORT int VELROLIN_AI_CheckBufferStatus(void *hDevice, uint32_t *avaliableSamples, uint64_t *transferedSamples,
                                         int32_t *overrun)
{
    ENTER(hDevice);
    uint64_t acquired = ai_acquired();
    *avaliableSamples = (uint32_t)(acquired - ai.read);
    *transferedSamples = acquired;
    *overrun = ai.nch > 0 && acquired - ai.read > AI_BUFFER / ai.nch;
    return 0;
}

EXPORT int VELROLIN_AI_ReadSinglePoint(void *hDevice, double *dataBuffer, int channelCount)
{
    ENTER(hDevice);
    return ai_read_single(channelCount, put_double, dataBuffer);
}

EXPORT int VELROLIN_AI_ReadRawSinglePoint(void *hDevice, int16_t *dataBuffer, int channelCount)
{
    ENTER(hDevice);
    return ai_read_single(channelCount, put_raw, dataBuffer);
}

EXPORT int VELROLIN_AI_Stop(void *hDevice)
{
    ENTER(hDevice);
    stop_task(&ai.task);
    return 0;
}

EXPORT int VELROLIN_AI_ExportTriggerSignal(void *hDevice, int des)
{
    ENTER(hDevice);
    return export_trigger(&ai.task, des);
}

EXPORT int VELROLIN_AI_ExportSampleClock(void *hDevice, uint8_t enable)
{
    ENTER(hDevice);
    ai.task.clock_export = enable != 0;
    return 0;
}

/* ------------------------------------------------------------ Counters */

/* CO channel k's output is wired to CI channel k's input. Ticks are of the 100 MHz time base. */
static struct
{
    uint32_t high, low;     /* 0 until a frequency is set */
    int count;              /* -1: no end */
    int started;
    double t0;              /* start of the run, or of its last frequency change */
    uint64_t run_before;    /* pulses of this run before t0 */
    uint64_t total;         /* pulses of the runs before this one */
} co[2];

static struct
{
    int type;               /* 0 edge count, 1 frequency or period, 2 pulse width, 3 edge separation,
                             * 4 encoder X2, 5 encoder X4 */
    int init, direction;
    int started;
    uint64_t base;          /* the wired CO's total at CI_Start */
} ci[2];

#define CHANNEL(c) if ((c) > 1) return Error_CIO_ChannelInvalid

/* Pulses put out by this run of CO channel k. */
static uint64_t co_run(uint32_t k)
{
    if (!co[k].started)
        return 0;
    uint64_t n = co[k].run_before + (uint64_t)floor((now() - co[k].t0) * 1e8 / ((double)co[k].high + co[k].low));
    return co[k].count != -1 && n > (uint64_t)co[k].count ? (uint64_t)co[k].count : n;
}

/* Pulses put out by CO channel k over all its runs. */
static uint64_t co_total(uint32_t k)
{
    return co[k].total + co_run(k);
}

static int co_done(uint32_t k)
{
    return co[k].count != -1 && co_run(k) >= (uint64_t)co[k].count;
}

static int check_pause_level(uint8_t enable, int level)
{
    return enable && (level < 0 || level > 1) ? Error_ParamInvalid : 0;
}

EXPORT int VELROLIN_CO_SetFrequency(void *hDevice, uint32_t channel, uint32_t highTicks, uint32_t lowTicks)
{
    ENTER(hDevice);
    CHANNEL(channel);
    if (highTicks < 1 || lowTicks < 1)
        return Error_ParamInvalid;
    if (co[channel].started)
    {
        co[channel].run_before = co_run(channel);
        co[channel].t0 = now();
    }
    co[channel].high = highTicks;
    co[channel].low = lowTicks;
    return 0;
}

EXPORT int VELROLIN_CO_SetCounterParamet(void *hDevice, uint32_t channel, int pulseCount, int IdleState)
{
    ENTER(hDevice);
    CHANNEL(channel);
    (void)IdleState;
    if (pulseCount != -1 && pulseCount < 1)
        return Error_ParamInvalid;
    co[channel].count = pulseCount;
    return 0;
}

EXPORT int VELROLIN_CO_SetPauseTriggerLevel(void *hDevice, uint32_t channel, uint8_t enable, int pauseTriggerActiveLevel)
{
    ENTER(hDevice);
    CHANNEL(channel);
    return check_pause_level(enable, pauseTriggerActiveLevel);
}

EXPORT int VELROLIN_CO_Start(void *hDevice, uint32_t channel)
{
    ENTER(hDevice);
    CHANNEL(channel);
    if (co[channel].high == 0)
        return Error_CIO_PleaseWritedDataBeforeStart;
    co[channel].total = co_total(channel);
    co[channel].run_before = 0;
    co[channel].t0 = now();
    co[channel].started = 1;
    return 0;
}

EXPORT int VELROLIN_CO_Stop(void *hDevice, uint32_t channel)
{
    ENTER(hDevice);
    CHANNEL(channel);
    co[channel].total = co_total(channel);
    co[channel].started = 0;
    return 0;
}

EXPORT int VELROLIN_CO_WaitUntilDone(void *hDevice, uint32_t channel, uint8_t *done, int timeOut)
{
    ENTER(hDevice);
    CHANNEL(channel);
    if (!co[channel].started)
        return Error_CIO_NotStart;
    double start = now();
    while (!co_done(channel) && !timed_out(start, timeOut))
        pause_unlocked();
    *done = (uint8_t)co_done(channel);
    return 0;
}

EXPORT int VELROLIN_CI_SetCounterType(void *hDevice, uint32_t channel, int type)
{
    ENTER(hDevice);
    CHANNEL(channel);
    if (type < 0 || type > 5)
        return Error_CIO_ConfigCounterTypeFailed;
    ci[channel].type = type;
    return 0;
}

EXPORT int VELROLIN_CI_SetCounterParamet(void *hDevice, uint32_t channel, int initCount, int countDirection)
{
    ENTER(hDevice);
    CHANNEL(channel);
    if (countDirection < 0 || countDirection > 2)
        return Error_CIO_ConfigDirectionFailed;
    ci[channel].init = initCount;
    ci[channel].direction = countDirection;
    return 0;
}

EXPORT int VELROLIN_CI_SetZReloadEnabled(void *hDevice, uint32_t channel, uint8_t ZReloadEnabled)
{
    ENTER(hDevice);
    CHANNEL(channel);
    (void)ZReloadEnabled;
    return 0;
}

EXPORT int VELROLIN_CI_SetPauseTriggerLevel(void *hDevice, uint32_t channel, uint8_t enable, int pauseTriggerActiveLevel)
{
    ENTER(hDevice);
    CHANNEL(channel);
    return check_pause_level(enable, pauseTriggerActiveLevel);
}

EXPORT int VELROLIN_CI_SetEdgeCountEvent(void *hDevice, uint32_t channel, int idleState, uint32_t threshold)
{
    ENTER(hDevice);
    CHANNEL(channel);
    (void)idleState;
    (void)threshold;
    return 0;
}

EXPORT int VELROLIN_CI_Start(void *hDevice, uint32_t channel)
{
    ENTER(hDevice);
    CHANNEL(channel);
    ci[channel].base = co_total(channel);
    ci[channel].started = 1;
    return 0;
}

EXPORT int VELROLIN_CI_Stop(void *hDevice, uint32_t channel)
{
    ENTER(hDevice);
    CHANNEL(channel);
    ci[channel].started = 0;
    return 0;
}

EXPORT int VELROLIN_CI_ReadSingleCountValue(void *hDevice, uint32_t channel, uint32_t *countValue)
{
    ENTER(hDevice);
    CHANNEL(channel);
    int64_t p = (int64_t)(co_total(channel) - ci[channel].base);
    if (ci[channel].type == 4)
        p *= 2;
    else if (ci[channel].type == 5)
        p *= 4;
    else if (ci[channel].direction == 1)
        p = -p;
    *countValue = (uint32_t)(ci[channel].init + p);
    return 0;
}

EXPORT int VELROLIN_CI_ReadSingleMeasureValue(void *hDevice, uint32_t channel, double *measureValue1,
                                              double *measureValue2, int timeOut)
{
    ENTER(hDevice);
    CHANNEL(channel);
    if (!ci[channel].started)
        return Error_CIO_NotStart;
    double start = now();
    while (!co[channel].started)
    {
        if (timed_out(start, timeOut))
            return Error_CIO_ReadValueTimeOut;
        pause_unlocked();
    }
    double high = co[channel].high, low = co[channel].low;
    if (ci[channel].type == 1)
    {
        *measureValue1 = 1e8 / (high + low);
        *measureValue2 = (high + low) / 1e8;
    }
    else
    {
        *measureValue1 = high / 1e8;
        *measureValue2 = low / 1e8;
    }
    return 0;
}

/* ------------------------------------------------------ Shared by all parts */

static int export_level(int n)
{
    return task_drives(&ao.task, n, 14) || task_drives(&ai.task, n, 15);
}

static void poll_triggers(void)
{
    poll_digital(&ao.task);
    poll_digital(&ai.task);
}
