'use strict';
// Exact numbers for the MongoDB stand-in. Every BSON number (int32, int64, double, decimal128)
// becomes a Num, which keeps its BSON type and, for int/long/decimal, its exact value as
// coefficient * 10^exponent (BigInt). mingo compares and hashes such objects through their
// toString() and their enumerable keys, so both return an order-preserving key string:
// equal numbers of any type give the same key and keys sort in numeric order.

const RANK = { int: 0, long: 1, double: 2, decimal: 3 };
const INT32_MIN = -(2n ** 31n), INT32_MAX = 2n ** 31n - 1n;
const INT64_MIN = -(2n ** 63n), INT64_MAX = 2n ** 63n - 1n;
const DIGITS = 34; // Decimal128 precision

// parse "-12.50", "1.2E+5", "1e-7", "NaN", "Infinity" into { c: BigInt, q: exponent } or { d: special }
function parse(s) {
  s = String(s).trim();
  if (/^[-+]?(nan|inf(inity)?)$/i.test(s)) return { d: Number(s.replace(/inf$/i, 'Infinity').replace(/^([-+]?)nan$/i, 'NaN')) };
  const m = /^([-+]?)(\d*)(?:\.(\d*))?(?:[eE]([-+]?\d+))?$/.exec(s);
  if (!m) throw new Error('not a number: ' + s);
  const frac = m[3] || '';
  const c = BigInt((m[2] || '0') + frac || '0');
  return { c: m[1] === '-' ? -c : c, q: Number(m[4] || 0) - frac.length };
}

const pow10 = (n) => 10n ** BigInt(n);
const abs = (c) => (c < 0n ? -c : c);

// round a coefficient to at most `digits` digits, half to even
function roundTo(c, q, digits = DIGITS) {
  const len = abs(c).toString().length;
  if (len <= digits) return { c, q };
  const n = len - digits, div = pow10(n);
  let quo = abs(c) / div;
  const rem = abs(c) % div;
  if (rem * 2n > div || (rem * 2n === div && quo % 2n === 1n)) quo += 1n;
  return { c: c < 0n ? -quo : quo, q: q + n };
}

function makeKey(n) {
  if (n.c === null) {
    const d = n.d;
    if (Number.isNaN(d)) return '!';
    if (d === Infinity) return '3';
    if (d === -Infinity) return '0!';
    const p = parse(String(d));
    return keyOf(p.c, p.q);
  }
  return keyOf(n.c, n.q);
}

function keyOf(c, q) {
  if (c === 0n) return '1';
  let s = abs(c).toString();
  const e = q + s.length - 1; // exponent of the leading digit
  s = s.replace(/0+$/, '');
  if (c > 0n) return '2' + String(e + 10000).padStart(5, '0') + s;
  let t = '';
  for (const ch of s) t += String(9 - Number(ch));
  return '0' + String(10000 - e).padStart(5, '0') + t + '~';
}

class Num {
  #t; #c; #q; #d;
  constructor(t, c, q, d) {
    this.#t = t; this.#c = c; this.#q = q; this.#d = d;
    this.k = makeKey({ c, q, d });
  }
  static int(v) { return new Num('int', BigInt(v), 0, null); }
  static long(v) { return new Num('long', BigInt(v), 0, null); }
  static double(v) { return new Num('double', null, 0, Number(v)); }
  static decimal(s) {
    const p = parse(s);
    return p.d !== undefined ? new Num('decimal', null, 0, p.d) : new Num('decimal', p.c, p.q, null);
  }
  // a JavaScript number: int when it is a 32-bit integer, else double
  static from(v) {
    if (v instanceof Num) return v;
    if (typeof v === 'bigint') return Num.long(v);
    return Number.isInteger(v) && v >= -2147483648 && v <= 2147483647 && !Object.is(v, -0) ? Num.int(v) : Num.double(v);
  }
  get type() { return this.#t; }
  // exact coefficient/exponent; a double goes through its shortest decimal form
  get parts() {
    if (this.#c !== null) return { c: this.#c, q: this.#q };
    const p = parse(String(this.#d));
    return p.d !== undefined ? null : { c: p.c, q: p.q };
  }
  get bigint() { const p = this.parts; return p.q >= 0 ? p.c * pow10(p.q) : p.c / pow10(-p.q); }
  valueOf() { return this.#c === null ? this.#d : Number(this.#c.toString() + 'e' + this.#q); }
  toString() { return this.k; }
  // decimal text with its exponent kept, as Decimal128.fromString reads it
  text() {
    if (this.#c === null) return String(this.#d);
    return this.#q === 0 ? this.#c.toString() : this.#c.toString() + 'E' + this.#q;
  }
}

// a result of the given type; int overflows to long, long to double
function fit(t, c, q) {
  if (t === 'int' && (c < INT32_MIN || c > INT32_MAX)) t = 'long';
  if (t === 'long' && (c < INT64_MIN || c > INT64_MAX)) return Num.double(Number(c));
  if (t === 'decimal') { const r = roundTo(c, q); return new Num('decimal', r.c, r.q, null); }
  if (t === 'double') return Num.double(Number(c.toString() + 'e' + q));
  return new Num(t, c, 0, null);
}

function resultType(a, b) {
  return RANK[a.type] >= RANK[b.type] ? a.type : b.type;
}

function special(t, a, b, fn) {
  return t === 'decimal' ? Num.decimal(String(fn(a.valueOf(), b.valueOf()))) : Num.double(fn(a.valueOf(), b.valueOf()));
}

function add(a, b) {
  a = Num.from(a); b = Num.from(b);
  const t = resultType(a, b);
  if (t === 'double') return Num.double(a.valueOf() + b.valueOf());
  const x = a.parts, y = b.parts;
  if (!x || !y) return special(t, a, b, (u, v) => u + v);
  const q = Math.min(x.q, y.q);
  return fit(t, x.c * pow10(x.q - q) + y.c * pow10(y.q - q), q);
}

function mul(a, b) {
  a = Num.from(a); b = Num.from(b);
  const t = resultType(a, b);
  if (t === 'double') return Num.double(a.valueOf() * b.valueOf());
  const x = a.parts, y = b.parts;
  if (!x || !y) return special(t, a, b, (u, v) => u * v);
  return fit(t, x.c * y.c, x.q + y.q);
}

module.exports = { Num, add, mul };
