/* Stand-in for Microchip's mpusbapi.dll (MPUSBAPI USB driver) with the QBridge USB-I2C adapter
 * (VID 04D8 / PID 000B) attached, and on its I2C bus the DVI EDID EEPROM (2 KB, 24C16 style: 0x50-0x57).
 * Mono loads it in place of mpusbapi.dll through the dllmap in src/app.config (ATP.exe.config / ATP.dll.config).
 * The EEPROM image is the file $QBRIDGE_EEPROM (default: GHD10_DVI3.bin beside this library), padded
 * with 0xFF to 2 KB; no file = no adapter plugged in. Speaks the packet protocol of src/QBridge_I2C_USB/QBridge_I2C_USB_API.cs:
 *   request [0x40][command][arguments...][XOR], reply [0x40][command][data...][XOR] or [0x40][0x65][error][XOR]. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define EEPROM_SIZE 2048
#define OUT_PIPE ((void *)1)
#define IN_PIPE  ((void *)2)

static unsigned char eeprom[EEPROM_SIZE], reply[64];
static unsigned int reply_len;
static int plugged, i2c_open;

static int load_eeprom(void)
{
	char path[4096], dir[4096];
	const char *env = getenv("QBRIDGE_EEPROM");
	Dl_info info;
	FILE *f;

	if (env)
		snprintf(path, sizeof path, "%s", env);
	else {
		dladdr(eeprom, &info);
		snprintf(dir, sizeof dir, "%s", info.dli_fname);
		snprintf(path, sizeof path, "%s/GHD10_DVI3.bin", dirname(dir));
	}
	memset(eeprom, 0xFF, EEPROM_SIZE);
	if (!(f = fopen(path, "rb")))
		return 0;
	fread(eeprom, 1, EEPROM_SIZE, f);
	fclose(f);
	return 1;
}

static int answer(unsigned char code, const unsigned char *data, unsigned int n)
{
	unsigned int i;

	reply[0] = 0x40;
	reply[1] = code;
	memcpy(reply + 2, data, n);
	reply[n + 2] = 0;
	for (i = 0; i < n + 2; i++)
		reply[n + 2] ^= reply[i];
	reply_len = n + 3;
	return 0;
}

static int error(unsigned char err)
{
	return answer(0x65, &err, 1);
}

static int command(const unsigned char *p, unsigned int len)
{
	unsigned char x = 0, data[32];
	unsigned int i, addr;

	for (i = 0; i < len; i++)
		x ^= p[i];
	if (len < 3 || x)
		return error(0xB);			/* CHKSUM_ERR_SENT_CMD */
	if (p[0] != 0x40)
		return error(0xC);			/* NO_CMD_IDENTIFIER */
	switch (p[1]) {
	case 0x4E:					/* I2C open */
	case 0x43:					/* I2C close */
		i2c_open = p[1] == 0x4E;
		return answer(p[1], NULL, 0);
	case 0x42:					/* I2C speed: 0x77 = 100 kHz */
		return p[2] == 0x77 ? answer(p[1], NULL, 0) : error(0xA);
	case 0x46:					/* fast read: [0][0x50|block][0][address][count] */
		if (!i2c_open)
			return error(0x7);		/* I2C_START_BIT_ERROR */
		if ((p[3] & 0xF8) != 0x50)
			return error(0x4);		/* I2C_SALVE_NO_ACK */
		if (p[6] > 32)
			return error(0xA);
		addr = ((p[3] & 0x07) << 8) | p[5];
		for (i = 0; i < p[6]; i++)
			data[i] = eeprom[(addr + i) % EEPROM_SIZE];
		return answer(p[1], data, p[6]);
	}
	return error(0xA);				/* I2C_INVALID_CMD */
}

unsigned int _MPUSBGetDLLVersion(void)
{
	return 0x01000000;
}

unsigned int _MPUSBGetDeviceCount(const char *vid_pid)
{
	plugged = strcasecmp(vid_pid, "vid_04d8&pid_000b") == 0 && load_eeprom();
	return plugged;
}

void *_MPUSBOpen(unsigned int instance, const char *vid_pid, const char *ep, unsigned int dir, unsigned int reserved)
{
	if (!plugged || instance != 0 || strcasecmp(ep, "\\MCHP_EP1"))
		return (void *)-1;
	return dir == 0 ? OUT_PIPE : IN_PIPE;
}

unsigned int _MPUSBWrite(void *handle, const unsigned char *data, unsigned int len, unsigned int *sent, unsigned int ms)
{
	if (handle != OUT_PIPE || len > 64)
		return 0;
	command(data, len);
	*sent = len;
	return 1;
}

unsigned int _MPUSBRead(void *handle, unsigned char *data, unsigned int len, unsigned int *got, unsigned int ms)
{
	if (handle != IN_PIPE || !reply_len)
		return 0;
	*got = len < reply_len ? len : reply_len;
	memcpy(data, reply, *got);
	reply_len = 0;
	return 1;
}

unsigned int _MPUSBReadInt(void *handle, unsigned char *data, unsigned int len, unsigned int *got, unsigned int ms)
{
	return _MPUSBRead(handle, data, len, got, ms);
}

int _MPUSBClose(void *handle)
{
	return handle == OUT_PIPE || handle == IN_PIPE;
}
