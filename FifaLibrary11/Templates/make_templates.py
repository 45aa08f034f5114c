#!/usr/bin/env python3
# Writes the blank placeholder templates of this folder (run once: python3 make_templates.py).
# Each fsh holds blank 16x16 32-bit (0x7D) images; each big holds one fsh named like the big.
import struct, zlib, os

SIDE = 16

def fsh(n_images):
    n = n_images
    block = struct.pack('<I', 0x7D) + struct.pack('<HH4h', SIDE, SIDE, 0, 0, 0, 0) + bytes(SIDE * SIDE * 4)
    size = 16 + 8 * n + n * len(block)
    out = b'SHPI' + struct.pack('<ii', size, n) + b'G264'
    for i in range(n):
        out += ('%04d' % i).encode() + struct.pack('<i', 16 + 8 * n + i * len(block))
    return out + block * n

def big(inner_name, data):
    header = 16 + 8 + len(inner_name) + 1
    out = b'BIGF' + struct.pack('<I', header + len(data)) + struct.pack('>II', 1, header)
    out += struct.pack('>II', header, len(data)) + inner_name.encode() + b'\0'
    return out + data

def png_white(side):
    raw = b''.join(b'\0' + b'\xff\xff\xff\xff' * side for _ in range(side))
    def chunk(t, d):
        return struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d) & 0xffffffff)
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', side, side, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))

files = {}
# zdata textures: name -> number of images (kits: the kit and its armband)
for name, n in [('t122__#.fsh', 1), ('t13__#_0_0.fsh', 2), ('t234__#.fsh', 1), ('t84__0.fsh', 1),
                ('t99__#.fsh', 1), ('t70__#.fsh', 1), ('t80__#.fsh', 1), ('t20__#.fsh', 1),
                ('t20__-#.fsh', 1)] + [('t75__%d_0_#.fsh' % k, 2) for k in range(7)]:
    files[name] = fsh(n)
# gui bigs: base name -> number of images
for base, n in [('t#', 1), ('bnr_#', 1), ('tr#', 1), ('spnsr#', 1), ('ball#', 1)] + \
               [('j%d_#' % k, 1) for k in range(7)] + \
               [(p + '#', 1) for p in ('m', 'sc', 'mc', 'dc', 'gc', 'fd', 'ss', 'fc', 'ms')]:
    files[base + '.big'] = big(base + '.fsh', fsh(n))
files['KitShadow.png'] = png_white(SIDE)

here = os.path.dirname(os.path.abspath(__file__))
for name, data in files.items():
    with open(os.path.join(here, name), 'wb') as f:
        f.write(data)
