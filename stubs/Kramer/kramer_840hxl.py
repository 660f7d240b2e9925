#!/usr/bin/env python3
"""Stand-in for the Kramer 840Hxl DVI pattern generator on its RS-232 port (9600 8N1).
It speaks the protocol of src/Kramer_Serial_Protocol.cs: frames [0xAA][0x55][code][length][data][CS],
all bytes summing to 0 mod 256, and answers from its state: output resolution, pattern, the load (hot plug)
of the monitor on its output (the UUT's DVI IN) and that monitor's 512-byte EDID (a file, padded with 0xFF).
Usage: kramer_840hxl.py DEVICE [EDID_FILE]     (DEVICE: the stand-in's end of a pty pair, see run.sh)
Console: status | load on|off | res N | pattern N | edid byte ADDR VALUE | edid file PATH | quit"""
import os, select, sys, tty

ACK, NAK = 0xE6, 0xE7
state = {'res': 1, 'pattern': 1, 'load': 1}
edid = bytearray(512)


def load_edid(path):
    data = open(path, 'rb').read()[:512]
    edid[:] = data + b'\xff' * (512 - len(data))


def frame(code, data=b''):
    f = bytes([0xAA, 0x55, code, len(data)]) + bytes(data)
    return f + bytes([-sum(f) & 0xFF])


def answer(code, data):
    if code == 0x00:                                        # Get version
        return frame(0x00, b'840Hxl V1.0')
    if code in (0xE1, 0xE2) and len(data) == 1 and 1 <= data[0] <= 64:     # Set resolution / pattern
        state['res' if code == 0xE1 else 'pattern'] = data[0]
        return frame(ACK)
    if code == 0xE8:                                        # Monitor status #1
        return frame(0xE8, [state['load'], state['res'], state['pattern'], 0, 0, 0, 0, 0])
    if code == 0xFD:                                        # Monitor EDID: 64 groups of 8 bytes, in ASCII hex
        return b''.join(frame(0xFD, ('%02X' % g + edid[g * 8:g * 8 + 8].hex().upper()).encode()) for g in range(64))
    return frame(NAK)


def console(line):
    w = line.split()
    if w[:1] == ['load'] and len(w) == 2:
        state['load'] = int(w[1] == 'on')
    elif w[:1] in (['res'], ['pattern']) and len(w) == 2:
        state[w[0]] = int(w[1], 0)
    elif w[:2] == ['edid', 'byte'] and len(w) == 4:
        edid[int(w[2], 0)] = int(w[3], 0)
    elif w[:2] == ['edid', 'file'] and len(w) == 3:
        load_edid(w[2])
    elif w == ['quit']:
        sys.exit(0)
    elif w != ['status']:
        print(__doc__.splitlines()[-1])
    print('resolution #%(res)d, pattern #%(pattern)d, load %(load)d, EDID' % state, edid[:16].hex(' ').upper(), '...', flush=True)


def main():
    load_edid(sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(__file__), '../../src/Tests/GHD10_DVI3.bin'))
    fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    inputs, buf = [fd, 0], b''
    console('status')
    while True:
        for src in select.select(inputs, [], [])[0]:
            if src == 0:
                lines = os.read(0, 4096).decode()
                for line in lines.splitlines():
                    if line.strip():
                        console(line)
                if not lines:
                    inputs.remove(0)                        # no console (stdin closed): keep serving
                continue
            buf += os.read(fd, 4096)
            while True:
                start = buf.find(b'\xaa\x55')
                buf = buf[start:] if start >= 0 else buf[-1:]
                if len(buf) < 4 or len(buf) < buf[3] + 5:
                    break
                f, buf = buf[:buf[3] + 5], buf[buf[3] + 5:]
                os.write(fd, answer(f[2], f[4:-1]) if sum(f) & 0xFF == 0 else frame(NAK))


if __name__ == '__main__':
    main()
