/* Stand-in for quabeTix.dll, the app store client, which can't be had here.
 * It answers unpaid: only the tests' own call to quabeTix_SetAuthorized makes it
 * answer authorized. Results are the codes of connResults. */

enum { BKNO_SUCCESS = 0, BKNO_NOT_INITIALIZED = 1, BKNO_AUTHORIZED = 5,
       BKNO_NOT_AUTHORIZED = 6, BKNO_NO_APP_BEGIN_EVENT = 8 };

static int authorized;
static int connected;
static int recording;

static int status(void)
{
    return authorized ? BKNO_AUTHORIZED : BKNO_NOT_AUTHORIZED;
}

/* The quabeTix ID is never read: one caller passes the four words only. */
int ConnectToIntelADP(unsigned l1, unsigned l2, unsigned l3, unsigned l4, const char *quabeTixID)
{
    connected = 1;
    return status();
}

int GetIntelADPStatus(void)
{
    return connected ? status() : BKNO_NOT_INITIALIZED;
}

int BeginIntelEvent(void)
{
    if (!connected)
        return BKNO_NOT_INITIALIZED;
    recording = 1;
    return BKNO_SUCCESS;
}

int EndIntelEvent(void)
{
    if (!recording)
        return BKNO_NO_APP_BEGIN_EVENT;
    recording = 0;
    return BKNO_SUCCESS;
}

int Upgrade(unsigned l1, unsigned l2, unsigned l3, unsigned l4)
{
    if (!connected)
        return BKNO_NOT_INITIALIZED;
    return authorized ? BKNO_SUCCESS : BKNO_NOT_AUTHORIZED;
}

void DisconnectFromIntel(void)
{
    connected = 0;
    recording = 0;
}

/* For the tests alone: nothing in the programs calls it. */
void quabeTix_SetAuthorized(int value)
{
    authorized = value;
}
