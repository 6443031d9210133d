# Writes Content/Audio/{evdaNor.xgs, waveBank.xwb, soundBank.xsb}: XACT banks of silent cues, as MonoGame's readers parse them.
import os, struct
OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'Content', 'Audio')
CATS = ['Global', 'Default', 'Music']  # XACT's standard categories; index = sound's category id
CUES = ['Music', 'Accept', 'Back', 'Error', 'MenuMove', 'BallHit', 'BasicTurretFire', 'Explosion', 'SpinShoot', 'dangerSound',
        'laser', 'mirrorMove', 'mobSpawn', 'rocketFire', 'turretGain', 'turretLost', 'turretPlaced']
RATE, SAMPLES = 44100, 64  # one 16-bit mono wave of silence, shorter than a frame so per-frame cues never pile up
VOL0 = 0xB4  # 0 dB
name64 = lambda s: s.encode().ljust(64, b'\0')

def write(name, data):
    with open(os.path.join(OUT, name), 'wb') as f: f.write(data)

def xgs():  # settings: header (77 bytes), categories (10 bytes each), category names
    cats = b''.join(struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, VOL0, 2 | (c == 'Music')) for c in CATS)
    names = b''.join(c.encode() + b'\0' for c in CATS)
    c, n = 77, 77 + len(cats)
    return struct.pack('<4sHHHIIBHHHHHHHIIIIIIIIIII', b'XGSF', 45, 42, 0, 0, 0, 1, len(CATS), 0, 0, 0, 0, 0, 0,
                       c, n + len(names), 0, 0, 0, 0, n, n + len(names), 0, 0, 0) + cats + names

def xwb():  # wave bank: header with 5 segments, bank data, entry metadata, wave data
    data = bytes(2 * SAMPLES)
    fmt = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31  # PCM, mono, rate, block align 2, 16-bit
    bank = struct.pack('<II64sIIIIQ', 0, 1, name64('waveBank'), 24, 64, 4, 0, 0)
    meta = struct.pack('<IIIIII', SAMPLES << 4, fmt, 0, len(data), 0, 0)
    o1 = 52 + len(bank); o4 = o1 + len(meta)
    segs = [(52, len(bank)), (o1, len(meta)), (o4, 0), (o4, 0), (o4, len(data))]
    return struct.pack('<4sII', b'WBND', 46, 44) + b''.join(struct.pack('<II', *s) for s in segs) + bank + meta + data

def xsb():  # sound bank: header (74 bytes) + name, wave bank names, cue names, simple cues (5 bytes), sounds (12 bytes)
    names = b'\0'.join(c.encode() for c in CUES) + b'\0'
    wb = 138; cn = wb + 64; cues = cn + len(names); snd = cues + 5 * len(CUES)
    body = name64('waveBank') + names
    body += b''.join(struct.pack('<BI', 0, snd + 12 * i) for i in range(len(CUES)))
    body += b''.join(struct.pack('<BHBhBHHB', 0, CATS.index('Music' if c == 'Music' else 'Default'), VOL0, 0, 0, 12, 0, 0) for c in CUES)
    head = struct.pack('<4sHHHIIBHHHHBHHHIIIIIIIIII', b'SDBK', 45, 43, 0, 0, 0, 1, len(CUES), 0, 0xFFFF, len(CUES), 1,
                       len(CUES), len(names), 0, cues, 0xFFFFFFFF, cn, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, wb, 0xFFFFFFFF, 0xFFFFFFFF, snd)
    return head + name64('soundBank') + body

os.makedirs(OUT, exist_ok=True)
write('evdaNor.xgs', xgs()); write('waveBank.xwb', xwb()); write('soundBank.xsb', xsb())
