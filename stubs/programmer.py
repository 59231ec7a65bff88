#!/usr/bin/env python3
"""Stand-in for the NANDLite programmer hardware and the NAND chip in its socket (DESIGN.md §2).

It opens a pseudo-terminal, links the far end at --port (default /dev/ttyUSB0), prints
"ready <port>" and then answers the serial protocol of DESIGN.md §1 for one simulated chip,
until it is stopped (SIGTERM/SIGINT remove the link). Start it, for example, with
    python3 stubs/programmer.py --port /dev/ttyUSB0
    python3 stubs/programmer.py --port /tmp/ttyNAND0 --page 8192 --spare 436 --pages 128 \
        --blocks 2076 --bad 5,998 --id "EC D5 84 72 50 42"
Mono's SerialPort needs stubs/modemlines.so preloaded to open a pseudo-terminal.
Python 3.11, standard library only.
"""
import argparse, hashlib, os, select, signal, struct, termios, tty, zlib

FW_SIZE, FW_VERSION, FW_MD5 = 0x20000, 0x1FFD0, 0x1FFF0
READ_US, PROGRAM_US, ERASE_US = 25, 200, 2000   # typical times reported, in microseconds
CAN, EOT = b"\x18", b"\x04"


def get_bits(value):
    """Bits to index value items, as ONFI.GetBits: 1 for 1..2, 6 for 33..64; 0 outside 1..131072."""
    return max(value - 1, 1).bit_length() if 0 < value <= 131072 else 0


def make_firmware(version):
    """0x20000 bytes of 0xFF, the version text at 0x1FFD0 and the MD5 of bytes 0..0x1FFEF at 0x1FFF0."""
    img = bytearray(b"\xff" * FW_SIZE)
    img[FW_VERSION:FW_VERSION + 16] = version.encode().ljust(16, b"\0")
    img[FW_MD5:] = hashlib.md5(img[:FW_MD5]).digest()
    return bytes(img)


def onfi_crc16(data):
    crc = 0x4F4E
    for b in data:
        crc ^= b << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x8005 if crc & 0x8000 else crc << 1) & 0xFFFF
    return crc


class Chip:
    def __init__(self, a):
        self.a = a
        self.size = a.page + a.spare
        self.bits_page, self.bits_block = get_bits(a.pages), get_bits(a.blocks)
        self.total = a.luns * a.blocks * a.pages
        self.bad = {int(b) for b in a.bad.split(",") if b.strip()} if a.bad else set()
        self.mem = {}                       # linear page index -> bytes; absent = erased (0xFF)
        self.ids = bytes.fromhex(a.id)

    def onfi(self):
        a = self.a
        if a.no_onfi:
            return bytes(256)
        p = bytearray(256)
        col = (get_bits(self.size) - 1) // 8 + 1          # as ONFI.GetConfigAdressPage counts
        row = ((get_bits(a.luns) if a.luns > 1 else 0) + self.bits_block + self.bits_page - 1) // 8 + 1
        slc = a.bits == 1
        p[0:4] = b"ONFI"
        struct.pack_into("<HHH", p, 4, 0x001E, 0x0010 | (0x0002 if a.luns > 1 else 0), 0x0017)
        p[14] = 3                                          # parameter page copies
        p[32:44] = a.manufacturer.encode()[:12].ljust(12)
        p[44:64] = a.model.encode()[:20].ljust(20)
        p[64] = self.ids[0] if self.ids else 0
        p[65:67] = bytes((24, 1))                          # date code: year, week
        struct.pack_into("<IH", p, 80, a.page, a.spare)
        struct.pack_into("<IIBBB", p, 92, a.pages, a.blocks, a.luns, (col << 4) | row, a.bits)
        struct.pack_into("<HBBBHBxBB", p, 103, max(a.blocks // 50, len(self.bad)),
                         1 if slc else 3, 5 if slc else 3,          # endurance 1e5 / 3e3
                         1, 1000, 4 if slc else 1, 1 if slc else 24, 0)
        struct.pack_into("<H", p, 254, onfi_crc16(p[:254]))
        return bytes(p)

    def start(self, args, burst):
        """Parse `C R ADDR[C+R] SIZELO SIZEHI` (+ `N` for a burst) to (first linear page, N), or None."""
        if len(args) < 2 or not 1 <= args[1] <= 4 or len(args) != 2 + args[0] + args[1] + 2 + burst:
            return None
        c, r = args[0], args[1]
        row = int.from_bytes(args[2 + c:2 + c + r], "little")
        size = args[2 + c + r] | args[3 + c + r] << 8
        n = (args[4 + c + r] or 256) if burst else 1
        page = row & ((1 << self.bits_page) - 1)
        block = (row >> self.bits_page) & ((1 << self.bits_block) - 1)
        lun = row >> (self.bits_page + self.bits_block)
        if size != self.size or page >= self.a.pages or block >= self.a.blocks or lun >= self.a.luns:
            return None
        return (lun * self.a.blocks + block) * self.a.pages + page, n

    def is_bad(self, index):
        return (index // self.a.pages) % self.a.blocks in self.bad

    def read(self, index):
        return self.mem.get(index, b"\xff" * self.size)

    def program(self, index, data):
        if self.is_bad(index):
            return 1
        old = self.mem.get(index)
        if old is not None:                                # NAND programming only clears bits
            data = (int.from_bytes(old, "big") & int.from_bytes(data, "big")).to_bytes(self.size, "big")
        if data.count(0xFF) != self.size:
            self.mem[index] = bytes(data)
        return 0

    def erase(self, index):
        if self.is_bad(index):
            return 1
        base = index - index % self.a.pages
        for i in range(base, base + self.a.pages):
            self.mem.pop(i, None)
        return 0


class Programmer:
    def __init__(self, a, fd, slave):
        self.a, self.fd, self.slave = a, fd, slave
        self.chip = Chip(a)
        self.firmware = make_firmware("r0.9")
        self.boot = False

    def send(self, data):
        """Write everything, unless the host gives up on the reply: if it sends a new request or
        takes nothing for 5 s (its ReadTimeout is 10 s), the rest is dropped and the line flushed.
        A pty master does not wake a writer promptly, so room is polled every 2 ms."""
        view, idle = memoryview(data), 0
        while view:
            if select.select([self.fd], [], [], 0)[0] or idle > 2500:
                termios.tcflush(self.slave, termios.TCIFLUSH)
                return
            try:
                view, idle = view[os.write(self.fd, view):], 0
            except BlockingIOError:                        # the master fd is non-blocking
                select.select([], [self.fd], [], 0.002)
                idle += 1

    @staticmethod
    def frame(payload, data=False):
        """Type 01 frame for a short first frame, else type 02 (always for data frames)."""
        n = len(payload)
        head = bytes((1, n)) if n <= 255 and not data else bytes((2, n >> 8, n & 0xFF))
        return head + payload + struct.pack("<I", zlib.crc32(payload))

    def handle(self, cmd, frames):
        """Answer one whole request: (first frame payload, data frame payloads), or None for 18."""
        chip, code, args = self.chip, cmd[:2], cmd[2:]
        if code == b"\x01\x05" and not args:             # FWLOAD
            img = b"".join(frames)
            if not self.boot or len(img) != FW_SIZE or hashlib.md5(img[:FW_MD5]).digest() != img[FW_MD5:]:
                return None
            self.firmware, self.boot = img, False
            return cmd, []
        simple = {b"\x01\x01": lambda: self.a.hw.encode(),                        # READHW
                  b"\x01\x02": lambda: self.firmware[FW_VERSION:FW_VERSION + 16].strip(b"\0 "),  # READSW
                  b"\x01\x03": lambda: self.firmware[FW_MD5:],                     # READSW_MD5
                  b"\x01\x04": lambda: cmd,                                        # SWITCH_TO_BOOT
                  b"\x02\x01": lambda: chip.ids,                                   # READID
                  b"\x02\x03": chip.onfi}                                         # READ_ONFI
        if code in simple:
            if args or frames:
                return None
            self.boot = self.boot or code == b"\x01\x04"
            return simple[code](), []
        if code not in (b"\x02\x04", b"\x02\x05", b"\x02\x07", b"\x02\x08"):
            return None
        start = chip.start(args, code != b"\x02\x04")
        if start is None:
            return None
        first, n = start
        if code == b"\x02\x08":                           # ERASEBLOCK: N ignored
            return bytes((chip.erase(first),)) + struct.pack("<H", ERASE_US), []
        if first + n > chip.total:                         # a burst past the last page
            return None
        pages = range(first, first + n)
        if code == b"\x02\x07":                           # PROGRAMPAGEBURST
            if len(frames) != n or any(len(f) != chip.size for f in frames):
                return None
            return cmd, [bytes((chip.program(i, f),)) + struct.pack("<H", PROGRAM_US) for i, f in zip(pages, frames)]
        return cmd, [chip.read(i) + b"\x00" + struct.pack("<H", READ_US) for i in pages]  # READPAGE(_BURST)

    def answer(self, cmd, frames, ok):
        termios.tcflush(self.slave, termios.TCIFLUSH)     # drop any reply the host gave up on
        result = self.handle(cmd, frames) if ok else None
        if result is None:
            self.send(CAN)
        else:
            first, data = result
            reply = self.frame(first) + b"".join(self.frame(d, True) for d in data) + EOT
            if self.a.noise:                               # one bit of the first payload byte flips
                k = 2 if reply[0] == 1 else 3
                reply = reply[:k] + bytes((reply[k] ^ 1,)) + reply[k + 1:]
            self.send(reply)

    def serve(self):
        buf = bytearray()
        req = None                                         # [command, data frames, all CRCs good]
        while True:
            if not select.select([self.fd], [], [], 2)[0]:
                if req is not None or buf:                 # a request left incomplete for 2 s
                    self.send(CAN)
                    buf.clear()
                    req = None
                continue
            buf += os.read(self.fd, 65536)
            while buf:
                if req is None:                            # resynchronise on a header byte
                    if buf[0] != 1:
                        del buf[:buf.find(1) if 1 in buf else len(buf)]
                        continue
                    if len(buf) < 2 or len(buf) < 2 + buf[1] + 4:
                        break
                    n = buf[1]
                    cmd, crc = bytes(buf[2:2 + n]), bytes(buf[2 + n:6 + n])
                    del buf[:6 + n]
                    req = [cmd, [], struct.pack("<I", zlib.crc32(cmd)) == crc]
                elif buf[0] == 2:                          # data frame
                    if len(buf) < 3 or len(buf) < 3 + (buf[1] << 8 | buf[2]) + 4:
                        break
                    n = buf[1] << 8 | buf[2]
                    data, crc = bytes(buf[3:3 + n]), bytes(buf[3 + n:7 + n])
                    del buf[:7 + n]
                    req[1].append(data)
                    req[2] = req[2] and struct.pack("<I", zlib.crc32(data)) == crc
                else:                                      # 04 ends the request; else garbage
                    if buf[0] == 4:
                        del buf[:1]
                        self.answer(*req)
                    else:
                        self.send(CAN)
                    req = None


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the NANDLite programmer and its NAND chip")
    ap.add_argument("--port", default="/dev/ttyUSB0", help="path of the link to the pseudo-terminal")
    ap.add_argument("--page", type=int, default=2048, help="data bytes per page")
    ap.add_argument("--spare", type=int, default=64, help="spare bytes per page")
    ap.add_argument("--pages", type=int, default=64, help="pages per block")
    ap.add_argument("--blocks", type=int, default=64, help="blocks per LUN")
    ap.add_argument("--luns", type=int, default=1, help="LUNs")
    ap.add_argument("--bits", type=int, default=1, help="bits per cell")
    ap.add_argument("--manufacturer", default="SIMULATED")
    ap.add_argument("--model", default="SIMNAND-1")
    # 0xA5 has even parity, so it is no JEDEC manufacturer code: the default ID is made up.
    ap.add_argument("--id", default="A5 D1 00 95 40", help="ID bytes in hex")
    ap.add_argument("--no-onfi", action="store_true", help="answer READ_ONFI without a parameter page")
    ap.add_argument("--bad", default="", help="bad block numbers, comma-separated (bad in every LUN)")
    ap.add_argument("--hw", default="NANDLite HW1.0", help="hardware version text")
    ap.add_argument("--noise", action="store_true", help="a noisy line: each reply's first frame arrives with a bit flipped")
    a = ap.parse_args()
    if a.page + a.spare > 0xFFFF:
        ap.error("page + spare must fit in 16 bits")

    def stop(signum, frame):
        raise SystemExit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)

    master, slave = os.openpty()
    tty.setraw(slave)                                      # our slave fd stays open: no EIO
    os.set_blocking(master, False)                         # so that a stalled write can time out
    if os.path.islink(a.port):
        os.unlink(a.port)
    try:
        os.symlink(os.ttyname(slave), a.port)
        print("ready", a.port, flush=True)
        Programmer(a, master, slave).serve()
    finally:
        if os.path.islink(a.port) and os.readlink(a.port) == os.ttyname(slave):
            os.unlink(a.port)


if __name__ == "__main__":
    main()
