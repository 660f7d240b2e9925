#!/usr/bin/env python3
# Stand-in for a TDK-Lambda Genesys GEN40-38 programmable DC power supply on its RS-232 port, as
# LambdaPowerSupply.PowerSupply drives it: ASCII commands ending in CR, answers ending in CR.
# Runs on the far end of a pty, e.g.  socat pty,link=/tmp/psu,raw,echo=0 EXEC:"python3 lambda_psu.py"
# It answers from its own state: it stays silent until "ADR <its address>" ($LAMBDA_ADR, default 6);
# measured voltage = set voltage while the output is on (0 when off); measured current = that voltage
# over a load of $LAMBDA_LOAD_OHMS (default 10), held to the current limit (then the mode is CC).
import os
ADR, LOAD = int(os.environ.get('LAMBDA_ADR', '6')), float(os.environ.get('LAMBDA_LOAD_OHMS', '10'))
RESET = {'PV': 0.0, 'PC': 0.0, 'OVP': 44.0, 'UVL': 0.0, 'OUT': 0, 'FLD': 0, 'FBD': 0, 'AST': 0, 'RMT': 0, 'FILTER': 18}
st, saved, selected = dict(RESET), dict(RESET), False
ONOFF = ('OUT', 'FLD', 'AST')

def measure():  # (volts, amps, mode)
    if not st['OUT']:
        return 0.0, 0.0, 'OFF'
    if st['PV'] / LOAD > st['PC']:
        return st['PC'] * LOAD, st['PC'], 'CC'
    return st['PV'], st['PV'] / LOAD, 'CV'

def answer(line):
    global st, saved, selected
    cmd, _, arg = line.strip().partition(' ')
    if cmd == 'ADR':
        selected = arg.strip() == str(ADR)
        return 'OK' if selected else None
    if not selected:
        return None
    v, i, mode = measure()
    queries = {'IDN?': 'LAMBDA,GEN40-38', 'REV?': 'REV:2U:3.0', 'SN?': '123A456-0001', 'DATE?': '2024/01/15',
               'MDAV?': '1', 'MS?': '0', 'MODE?': mode, 'MV?': '%06.3f' % v, 'MC?': '%06.3f' % i,
               'DVC?': '%06.3f,%06.3f,%06.3f,%06.3f,%05.2f,%05.2f' % (v, st['PV'], i, st['PC'], st['OVP'], st['UVL']),
               'RMT?': ('LOC', 'REM', 'LLO')[st['RMT']]}
    if cmd in queries:
        return queries[cmd]
    if cmd.endswith('?') and cmd[:-1] in st:
        x = st[cmd[:-1]]
        return ('OFF', 'ON')[x] if cmd[:-1] in ONOFF else ('%06.3f' % x if isinstance(x, float) else str(x))
    if cmd in ('CLS', 'SAV', 'RCL', 'RST', 'OVM', 'FBDRST'):
        if cmd == 'SAV': saved = dict(st)
        if cmd == 'RCL': st = dict(saved)
        if cmd == 'RST': st = dict(RESET)
        if cmd == 'OVM': st['OVP'] = 44.0
        if cmd == 'FBDRST': st['FBD'] = 0
        return 'OK'
    if cmd not in st:
        return 'C01'  # illegal command
    if not arg:
        return 'C02'  # missing parameter
    try:
        x = {'ON': 1, 'OFF': 0}[arg.strip()] if arg.strip() in ('ON', 'OFF') else float(arg)
    except ValueError:
        return 'C03'  # illegal parameter
    if cmd == 'PV' and x > st['OVP'] * 0.95: return 'E01'  # above the OVP margin
    if cmd == 'PV' and x < st['UVL'] * 1.05: return 'E02'  # below the UVL margin
    if cmd == 'OVP' and x < st['PV'] * 1.05: return 'E04'
    if cmd == 'UVL' and x > st['PV'] / 1.05: return 'E06'
    if cmd == 'FILTER' and x not in (18, 23, 46): return 'C03'
    st[cmd] = x if isinstance(RESET[cmd], float) else int(x)
    return 'OK'

buf = b''
while True:
    data = os.read(0, 256)
    if not data:
        break
    buf += data
    while b'\r' in buf:
        line, buf = buf.split(b'\r', 1)
        reply = answer(line.decode('ascii', 'replace'))
        if reply is not None:
            os.write(1, (reply + '\r').encode('ascii'))
